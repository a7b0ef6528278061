/*
 * Identifiers for the requests-library category, one of its attributes and the OID of the library
 * object. The attribute has only a name and a tag, with no OID.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class RequestsLibrary
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Requests library";
            public readonly static DS.OID OID = fdaci::OID.FromString("000000048AD569CB234841E2A66D951050579D95");
        }

        public static class Attributes
        {
            public static class AutomaticRoutePointsCategory
            {
                public const string Name = "Automatic route points category";
                /// <summary>
                /// With no OID defined, callers can address this attribute only through this tag.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x7F510F00);
            }
        }

        public static class Objects
        {
            /// <summary>
            /// OID of the single library object, parsed the first time the Objects class is used.
            /// </summary>
            public readonly static DS.OID OID = fdaci::OID.FromString("000000000B0A6C23083A45C29BDD625385D45703"); // Requests library
        }
    }
}
