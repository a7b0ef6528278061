/*
 * Property tags and OIDs for a user's default profile and available profiles, each parsed once per
 * class from hex strings by the Converters parsers.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.ApplicationServer.Profiles.Schema
{
    public static class User
    {
        public static class Attributes
        {
            public static class DefaultProfile
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81B10F00");
                /// <summary>
                /// Converters.OID is written in full because the field itself is named OID.
                /// </summary>
                public static readonly DS.OID OID = Converters.OID.FromString("00000004A0E073A1B705463E90D4E719353F5632");
            }

            public static class AvailableProfiles
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81AF1F00");
                public static readonly DS.OID OID = Converters.OID.FromString("000000044BA36310DBF34EE28C6B3CC3882A6EAB");
            }
        }
    }
}
