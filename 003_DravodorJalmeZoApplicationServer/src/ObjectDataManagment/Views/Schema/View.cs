/*
 * Defines the category name and OID for a view, and the name and property tag of its four
 * attributes: DefaultView, Body, MobileBody and QuickSearchSelectedField.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
    public class View
    {

        public static class Category
        {
            public const string Name = "JalmeZo.System.Views.View";
            public static readonly DS.OID OID = Converters.OID.FromString("000000040E74723ABE70459DBD7D993CCE1E66F3");
        }

        public static class Attributes
        {

            public static class DefaultView
            {
                public static readonly string Name = "Default view";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x509C000B");
            }

            public static class Body
            {
                /// <summary>
                /// The Name strings of Body and MobileBody differ from their class names, so code
                /// matching attributes by name must use these strings.
                /// </summary>
                public static readonly string Name = "DravodorFolderDesignData";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x509F0102");
            }

            public static class MobileBody
            {
                public static readonly string Name = "MobileDravodorFolderDesignData";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x50A80102");
            }
            public static class QuickSearchSelectedField
            {
                public const string Name = "QuickSearch selected field";
                /// <summary>
                /// This tag is built from a numeric literal with FromUInt32 rather than parsed from
                /// a string, and its Name is a const that callers embed at compile time.
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x2C25001E);
            }

        }
    }
}
