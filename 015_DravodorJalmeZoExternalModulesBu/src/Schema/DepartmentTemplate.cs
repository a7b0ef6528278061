
/*
 * Gives constants for the "Department template" category and three of its attributes:
 * RequiredFolders, PublicFolders and DefaultEntryPointFolder. Each attribute carries a const
 * display name plus an object identifier and a property tag, which are built once when its nested
 * class is first touched.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class DepartmentTemplate
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Department template";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049DE0BDE324504747845EE19ECB43FC3D");
        }

        public static class Attributes
        {
            public static class RequiredFolders
            {
                public const string Name = "Required folders";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B15C0F79BE034A2A9B109884D97D382D");
                /// <summary>
                /// Any exception thrown by FromInt32 in these static readonly initializers surfaces
                /// as a TypeInitializationException on the first access to the enclosing nested
                /// class.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x39011F00);
            }

            public static class PublicFolders
            {
                public const string Name = "Public folders";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C7D42171F2824E5CBF52C53D53AA012D");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x39031F00);
            }

            public static class DefaultEntryPointFolder
            {
                /// <summary>
                /// EmployeeTemplate.Attributes.DefaultEntryPointFolder has this same name string,
                /// but its identifier and tag differ (0x37050F00 against 0x39050F00), so Name alone
                /// cannot tell the two apart.
                /// </summary>
                public const string Name = "Default entry point folder";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000473FB49DC5763485999CE2D1ECDEB6E8B");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x39050F00);
            }
        }
    }
}
