/*
 * Holds the const name and readonly OID that identify a position document category; nothing else
 * is defined for it.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class Position
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Position";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E9050133E2F948898DBAB3CE787D1E18");
        }
    }
}
