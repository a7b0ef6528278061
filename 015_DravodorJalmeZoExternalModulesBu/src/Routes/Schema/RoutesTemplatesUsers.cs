/*
 * Schema constants for RoutesTemplatesUsers: an object identifier, a category, and Routes and User
 * attributes, each with a name, a tag parsed from hex text and an identifier.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    public class RoutesTemplatesUsers
    {
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000041CB5871675E94A2BBFF35CB69DBBD1D0");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Routes templates Users";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004BB36C915A83C4313B760EFFCB74B0C5F");
        }

        public static class Attributes
        {
            public static class Routes
            {
                public const string Name = "Routes";
                /// <summary>
                /// The same tag text as the Routes attributes in RoutesStorage and RoutesTemplates.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x852F1F00");
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004CAE888B2A1C54948A0B7DF4946E8556E");
            }

            public static class User
            {
                public const string Name = "User";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x103B0F00");
                /// <summary>
                /// A plain static, unlike the readonly tag above it, so it can be reassigned.
                /// </summary>
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004EDD7A4D4774A4168B48F87560887A099");
            }
        }
    }
}
