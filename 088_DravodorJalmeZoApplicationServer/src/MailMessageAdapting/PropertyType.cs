namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
    /// <summary>
    /// Discriminators of DS.PropertyValue that the adapters test before reading a value; the
    /// values are the DS pt* constants (the object type is the OID reference type).
    /// </summary>
    internal static class PropertyType
    {
        public const short PT_LONG = DS.ptLong.ConstVal;
        public const short PT_ERROR = DS.ptError.ConstVal;
        public const short PT_BOOLEAN = DS.ptBoolean.ConstVal;
        public const short PT_STRING = DS.ptString8.ConstVal;
        public const short PT_SYSTIME = DS.ptTime.ConstVal;
        public const short PT_BINARY = DS.ptBinary.ConstVal;
        public const short PT_OBJECT = DS.ptOID.ConstVal;
        public const short PT_MV_STRING = DS.ptmvString8.ConstVal;
        public const short PT_MV_BINARY = DS.ptmvBinary.ConstVal;
        public const short PT_MV_OBJECT = DS.ptmvOID.ConstVal;
    }
}
