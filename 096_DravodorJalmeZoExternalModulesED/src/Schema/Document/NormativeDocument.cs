/*
 * Identifies a normative-document category by a const name and an OID that OID.FromString produces
 * once during type initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class NormativeDocument
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Normative document";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B2AB9E2622B3460981B9A21543FA3918");
        }
    }
}
