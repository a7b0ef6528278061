/*
 * Identifiers for the request-type category and two of its attributes, linked routes and linked
 * templates. Each attribute has a const name, a property tag and an OID. The tag and OID values
 * are converted through the Converters alias once, when their nested class is first accessed.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class RequestType
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Request type";
            public readonly static DS.OID OID = fdaci::OID.FromString("000000045C30CF0AEBC645D4B0D64A1D58D6A734");
        }

        public static class Attributes
        {
            public static class LinkedRoutes
            {
                public const string Name = "Linked routes";
                /// <summary>
                /// This tag differs from the one used by LinkedTemplates below, so the two
                /// attributes can be read by tag without mixing them up.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x670D1F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("0000000420A13015337F4965AA2B1B63E5840223");
            }

            public static class LinkedTemplates
            {
                public const string Name = "Linked templates";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x67051F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("000000047958668D1A434C55994BAD4872E55A8F");
            }
        }
    }
}
