/*
 * Declares the name and OID of a pointing document category; the OID is fixed once the nested
 * Category class is initialized.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class Pointing
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Pointing";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A0D90717ED004F29915A1E4140F1F74F");
        }
    }
}
