namespace DS
{
	using PropertyTagConverter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

	/// <summary>
	/// Questions on the type half of a DS.TPropertyTag, reached as tag.X(); they apply the rules of
	/// Converters.PropertyTag. A container tag holds object references (PT_OID, single or
	/// multi-valued).
	/// </summary>
	public static class TPropertyTagTypeExtensions
	{
		public static bool IsEmpty(this TPropertyTag tag)
		{
			return PropertyTagConverter.IsEmpty(tag);
		}

		public static short TypeRemoveFlags(this TPropertyTag tag)
		{
			return PropertyTagConverter.TypeRemoveFlags(tag.Type);
		}

		public static bool IsContainerTag(this TPropertyTag tag)
		{
			return PropertyTagConverter.TypeRemoveFlags(tag.Type) == ptOID.ConstVal;
		}
	}
}
