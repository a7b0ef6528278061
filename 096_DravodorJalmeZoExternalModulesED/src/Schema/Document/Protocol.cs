/*
 * Carries a protocol document category's identifiers: a name compiled into callers as a const, and
 * an OID parsed at initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class Protocol
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Protocol";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000436E7DF0BD3D44345BCF56B1B8793ADDE");
        }
    }
}
