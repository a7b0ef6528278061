/*
 * Pairs the name of a permission document category with its OID, which callers read as
 * Category.OID; no attributes are declared.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class Permission
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Permission";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B6EB786121A94DA39AE8CF9B0BB300F8");
        }
    }
}
