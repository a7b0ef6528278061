
/*
 * Defines the category name and OID for a view stored in an object, and the name and property tag
 * of its single ContainerTag attribute.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
    public class StoredView
    {

        public static class Category
        {
            public const string Name = "JalmeZo.System.Views.Stored in object view";
            public static readonly DS.OID OID = Converters.OID.FromString("000000042F5144BFEF374F7183E17792E4A55641");
        }


        public static class Attributes
        {
            public static class ContainerTag
            {
                public static readonly string Name = "Container tag";
                /// <summary>
                /// Parsed from its string form once, when the nested class is initialized.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x6A6C0003");
            }
        }


    }
}
