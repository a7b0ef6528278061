/*
 * Provides the const name and static readonly OID that identify a decision document category; no
 * attributes are declared.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class Decision
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Decision";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000416DEB07A54F749238C0C033ECF2F3DFF");
        }
    }
}
