namespace JalmeZo.Web.SimpleControls
{
    /// <summary>
    /// The property (tag) types the simple controls edit, as the data store numbers them (DS.pt*).
    /// A labeled double is the store's single-precision number; a sub-document is a single object
    /// reference.
    /// </summary>
    internal static class DsPropertyType
    {
        public const short PT_SHORT = DS.ptI2.ConstVal;
        public const short PT_LONG = DS.ptLong.ConstVal;
        public const short PT_LABELED_DOUBLE = DS.ptR4.ConstVal;
        public const short PT_DOUBLE = DS.ptDouble.ConstVal;
        public const short PT_CURRENCY = DS.ptCurrency.ConstVal;
        public const short PT_BOOL = DS.ptBoolean.ConstVal;
        public const short PT_INT8 = DS.ptI8.ConstVal;
        public const short PT_STRING2 = DS.ptString8.ConstVal;
        public const short PT_UNICODE = DS.ptUnicodeString.ConstVal;
        public const short PT_SYSTIME = DS.ptTime.ConstVal;
        public const short PT_SUB_DOCUMENT = DS.ptOID.ConstVal;
        public const short PT_MV_SYSTIME = DS.ptmvTime.ConstVal;
        public const short PT_MV_OID = DS.ptmvOID.ConstVal;
    }
}
