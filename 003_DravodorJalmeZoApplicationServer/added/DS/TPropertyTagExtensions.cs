namespace DS
{
	using PropertyTagConverter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

	/// <summary>
	/// Helpers on DS.TPropertyTag that callers reach as DS.TPropertyTagExtensions.X(tag) or
	/// tag.X(); they apply the rules of Converters.PropertyTag.
	/// </summary>
	public static class TPropertyTagExtensions
	{
		/// <summary>
		/// An array of count copies of tag.
		/// </summary>
		public static TPropertyTag[] CreateArray(TPropertyTag tag, int count)
		{
			TPropertyTag[] result = new TPropertyTag[count];
			for (int i = 0; i < count; i++)
				result[i] = tag;
			return result;
		}

		public static bool IsMultiValue(this TPropertyTag tag)
		{
			return PropertyTagConverter.IsMultivalue(tag.Type);
		}

		public static bool IsEquals(this TPropertyTag tag, TPropertyTag other)
		{
			return PropertyTagConverter.Equals(tag, other);
		}

		public static string ToStringRepresentation(this TPropertyTag tag)
		{
			return PropertyTagConverter.ToString(tag);
		}
	}
}
