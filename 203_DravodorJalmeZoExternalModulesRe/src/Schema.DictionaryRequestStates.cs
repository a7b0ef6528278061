/*
 * Identifiers for the request-states dictionary: its category, its one attribute (name, tag and
 * OID) and the OID of the dictionary object itself. Each OID and tag is parsed through the
 * Converters alias the first time its nested class is used. Any exception from that parsing
 * surfaces as a TypeInitializationException at that point.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class DictionaryRequestStates
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Dictionary request states";
            public readonly static DS.OID OID = fdaci::OID.FromString("00000004CC932A74EF324CED9B12C4CB4934D660");
        }

        public static class Attributes
        {
            public static class RequestStates
            {
                public const string Name = "Request states";
                /// <summary>
                /// This tag value also appears for RequestTypes, RoutesDepartments and
                /// ForderRequests.Documents. Only the names and OIDs differ between them.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x360F1F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("00000004B997E3C4557845FFB851EF22A007FDC4");
            }
        }

        public static class Objects
        {
            public readonly static DS.OID OID = fdaci::OID.FromString("00000001CCD4ED66ECC34CAA8C22BB77DFE7F4CA"); // Dictionary request states
        }
    }
}
