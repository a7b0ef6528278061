/*
 * Identifies a warrant document category by a const name and an OID, set once by OID.FromString
 * when Category initializes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class Warrant
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Warrant";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A149E3225B05438EB3503E932A1C8054");
        }
    }
}
