namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// The string property types the string tag mapping works with; the values are the DS pt*
    /// constants.
    /// </summary>
    internal static class PropertyTypeRestricted
    {
        public const short PT_STRING8 = DS.ptString8.ConstVal;
        public const short PT_UNICODE_STRING = DS.ptUnicodeString.ConstVal;
        public const short PT_MULTIPLE_STRING8 = DS.ptmvString8.ConstVal;
        public const short PT_MULTIPLE_UNICODE_STRING = DS.ptmvUnicodeString.ConstVal;
    }
}
