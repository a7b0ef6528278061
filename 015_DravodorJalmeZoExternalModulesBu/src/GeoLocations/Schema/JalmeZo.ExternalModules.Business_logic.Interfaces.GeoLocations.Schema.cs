
/*
 * Holds fixed identifiers for the geographical locations dictionary: the OID of the dictionary
 * object, the name and OID of its category, and the property tag of its Locations attribute. Each
 * static class converts its OIDs and tag from their literal forms once, when that class is first
 * initialized.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.Schema
{
    public static class Dictionary
    {
        public static readonly DS.OID DictionaryID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000B83A8EB1C970428E97173E4285E35475");
        
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Geographical locations dictionary";
            public static readonly DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004440D00BDE1334DE1BCDB2ADE4966EB51");
        }

        public static class Attributes
        {
            public static class Locations
            {
                public const string Name = "Locations";
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(906960640u);
            }
        }
    }
}
