/*
 * Describes the settings reference list for automatic access rights applying: its category name
 * and OID, plus three attributes, each given as a display name, an OID and a property tag. Code
 * uses these values to address the list and its properties. The OIDs and tags are static readonly,
 * so each is parsed once and then shared.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{

    public static class AutomaticAccessRightsSettings
    {
        public static class Category
        {
            /// <summary>Name of the reference list.</summary>
            public const string Name = "JalmeZo.Business logic.Automatic access rights applying.Settings";

            /// <summary>OID of the reference list.</summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E4D3AD0CD3CD414AB8E08AB089B1B679");
        }

        /// <summary>
        /// Each nested class keeps one attribute's name, OID and tag together, so the three keys
        /// for a property are read from one place.
        /// </summary>
        public static class Attributes
        {
            public static class AutomaticGrantTheRight
            {
                public const string Name = "Automatic grant the right for the addition of links";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B8E3D638359B44E2AEF92C0E69EFFBA1");
                /// <summary>
                /// This tag is parsed from a hexadecimal string, while MonitoredContainerTags
                /// builds its tag from a UInt32 literal.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x8220000B");
            }

            public static class Version
            {
                public const string Name = "Version";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004591C40904180469BA082B7C394E820D7");
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x82220003");
            }

            public static class MonitoredContainerTags
            {
                public const string Name = "Container tags";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C848E782254E42CFA1538A12B941823B");
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x5260101Eu);
            }
        }
    }
}
