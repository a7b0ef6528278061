
/*
 * Names the "Common objects" category and two of its attributes. Each attribute pairs a display
 * name with an object identifier and a property tag, so callers can address the category and its
 * attributes by constant instead of by literal.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class CommonObjects
    {
        public static class Category
        {
            /// <summary>
            /// Because this is a const, its string is copied into each assembly that reads it at
            /// compile time, so a change reaches those assemblies only when they are rebuilt.
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Common objects";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000404A15EC1CB814E6089DA4777894F216B");
        }

        public static class Attributes
        {
            public static class EmployeesFoldersRoot
            {
                public const string Name = "Employees folders root";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DBFCB165C3B54A4F91D4975D12C55993");
                /// <summary>
                /// FromInt32 takes a signed value; this literal and the one for
                /// DepartmentsFoldersRoot are below 0x80000000, so they compile as int without a
                /// cast.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x12340F00);
            }

            public static class DepartmentsFoldersRoot
            {
                public const string Name = "Departments folders root";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BF94ACB430BB4600B8F249CA22EC39A7");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x23450F00);
            }
        }
    }
}
