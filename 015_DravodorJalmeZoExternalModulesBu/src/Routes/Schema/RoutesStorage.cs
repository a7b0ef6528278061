/*
 * Schema constants for the routes storage: its object identifier, its category, and Routes and
 * Folders attributes, each with a name, a tag parsed from hex text and an identifier.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    public static class RoutesStorage
    {
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000066C5A7DDEB954C049890C9316B9A5BC2");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Routes.Routes storage";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000049032854927C04F8C9BCBE7DFA8E57934");
        }

        public static class Attributes
        {
            public static class Routes
            {
                public const string Name = "Routes";
                /// <summary>
                /// RoutesTemplates and RoutesTemplatesUsers use the same tag text for their Routes
                /// attributes, so only the identifiers differ.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x852F1F00");
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004D96CFB7633C0491C98A320B1B1B054DB");
            }

            public static class Folders
            {
                public const string Name = "Folders";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x360E1F00");
                /// <summary>
                /// A plain static, unlike the readonly tag above it, so it can be reassigned.
                /// </summary>
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004671F61705DCC4860BFC48EA6FBD1F722");
            }
        }
    }
}
