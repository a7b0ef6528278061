/*
 * Identifies the SEV incoming-XML category by a const name and a readonly OID, read as
 * Category.ID; no attributes are declared.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
    public static class XMLProperties
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.Incoming XML";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048A5C965F3D8148BF8ADBFA6076B8CEAD");
        }
    }
}
