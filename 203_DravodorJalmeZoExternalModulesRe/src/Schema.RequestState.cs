/*
 * Identifiers for the request-state category and its four state objects: Completed, Rejected,
 * Under consideration and New. Each state has an OID and a unique name held as separate static
 * readonly fields. The OIDs are parsed from strings the first time the Objects class is used.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class RequestState
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Request state";
            public readonly static DS.OID OID = fdaci::OID.FromString("00000004CFECD6BBCA574D58B51E73085B646B28");
        }

        public static class Objects
        {
            /// <summary>
            /// Each OID is paired with the unique-name field that follows it only by naming.
            /// Changing a state means updating both fields.
            /// </summary>
            public readonly static DS.OID CompletedOID = fdaci::OID.FromString("00000001D288489697AD4CDE9EEC74181CE45C7C");
            /// <summary>
            /// These names are static readonly rather than const, so callers read them at run time
            /// and pick up a changed value without being recompiled.
            /// </summary>
            public readonly static string CompletedUniqueName = "Completed";
            public readonly static DS.OID RejectedOID = fdaci::OID.FromString("000000017078A987E8944E2EA7043B6CCFECB9BB");
            public readonly static string RejectedUniqueName = "Rejected";
            public readonly static DS.OID UnderConsiderationOID = fdaci::OID.FromString("00000001A98BE2FE2D574E51A707980A3AEDDFCE");
            public readonly static string UnderConsiderationUniqueName = "Under consideration";
            public readonly static DS.OID NewOID = fdaci::OID.FromString("0000000447AD572C27A1476CB3BE423C87B4987B");
            public readonly static string NewUniqueName = "New";
        }
    }
}
