namespace Dravodor.JalmeZo.Request.Plugin
{
    /// <summary>
    /// The value types of a property tag (its Type half) that the request form compares its tags with
    /// (RequestForm._GetCurentDateTimeValue/_GetCurentStringValue/_GetCurentOIDValue); no part held the type.
    /// The values are the data store's own type codes: the request's Date (0x50A30040), Note (0x8065001E) and
    /// reference (0x67060F00) tags carry them.
    /// </summary>
    internal static class PR_TYPE
    {
        public const short datetime = DS.ptTime.ConstVal;
        public const short wstring = DS.ptString8.ConstVal;
        public const short oid_entry = DS.ptOID.ConstVal;
    }
}
