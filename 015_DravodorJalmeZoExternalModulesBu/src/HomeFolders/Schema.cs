/*
 * Groups the home folder identifiers. Objects holds three identifiers of particular objects.
 * HomeFolder has a category with a single linked-object attribute tag. BaseDocument holds only a
 * category name and identifier. Each value is produced by a converter call when its nested class
 * is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders
{
    public static class Schema
    {
        /// <summary>
        /// These three fields are static but not readonly, unlike the category IDs further down.
        /// </summary>
        public static class Objects
        {
            public static DS.OID DepartmentsHomeFolders = OID.FromString("000000003FA129FF663448ACA90CE3D24A9F6B7F");
            public static DS.OID UsersHomeFolders = OID.FromString("00000000B39C8A1EBE144EC28E3F9DD6987B1F0C");
            public static DS.OID HomeFolderTemplate = OID.FromString("00000004C88EEE9C5B5541788A63A38E6F99B642");
        }

        public static class HomeFolder
        {
            public static class Category
            {
                public const string Name = "JalmeZo.Business logic.Home.Folder";
                public static readonly DS.OID ID = OID.FromString("00000004DF965C0BAF804DD9A382007B4119788A");
            }

            public static class Attributes
            {
                /// <summary>
                /// This is the only attribute declared for the home folder category.
                /// </summary>
                public static class LinkedObjectIdentifier
                {
                    public const string Name = "Linked object identifier";
                    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x557E001E);
                }
            }
        }

        public static class BaseDocument
        {
            public static class Category
            {
                public const string Name = "JalmeZo.Business logic.Base document";
                public static readonly DS.OID ID = OID.FromString("0000000402667D6F83B84F1BAFB9411DEF338509");
            }
        }
    }
}
