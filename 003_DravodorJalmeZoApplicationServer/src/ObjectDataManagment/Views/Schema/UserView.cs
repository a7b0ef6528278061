
/*
 * Defines the category name and OID for a user view, plus name and property tag pairs for its User
 * and TemplateView attributes, read by other code as static lookups.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
    public class UserView
    {
        public static class Category
        {
            public const string Name = "JalmeZo.System.Views.User view";
            public static readonly DS.OID OID = Converters.OID.FromString("000000041CEF2DD014BF472DA4DB8E7CEAB271E2");
        }

        public static class Attributes
        {
            /// <summary>
            /// Each attribute class pairs a display name with a tag parsed from a hex string.
            /// </summary>
            public static class User
            {
                public static readonly string Name = "User";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x614C0F00");
            }

            public static class TemplateView
            {
                public static readonly string Name = "Template view";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x795C0F00");
            }

        }
    }
}
