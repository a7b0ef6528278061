namespace DS
{
	using PropertyTagConverter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

	/// <summary>
	/// Helpers on DS.TPropertyTag that callers reach as DS.TPropertyTagExtensions.X(tag) or
	/// tag.X(); they apply the rules of Converters.PropertyTag.
	/// </summary>
	public static class TPropertyTagExtensions
	{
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
