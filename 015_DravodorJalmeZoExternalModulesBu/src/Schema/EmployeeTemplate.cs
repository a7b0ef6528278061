
/*
 * Defines the "Employee template" category and seven attributes covering roles, optional roles and
 * several folder lists, including a default entry point folder. Each attribute class supplies a
 * const display name, an object identifier and a property tag. Those fields are created on first
 * access to the class and are never reassigned.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class EmployeeTemplate
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Employee template";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CF6E73C6A08744F3A2476DD8D42EECB9");
        }

        public static class Attributes
        {
            public static class OptionalRoles
            {
                public const string Name = "Optional roles";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041F3F12F7C2BF4009972B92BEC7B8AD3D");
                /// <summary>
                /// The upper words of these tags do not follow the declaration order:
                /// RequiredFolders 0x3701, DepartmentFolders 0x3702, PublicFolders 0x3703, Roles
                /// 0x3704, DefaultEntryPointFolder 0x3705, OptionalRoles 0x3706.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x37061F00);
            }

            public static class Roles
            {
                public const string Name = "Roles";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A13C1780F097408F9D39AF5D6681A1B8");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x37041F00);
            }

            public static class DefaultEntryPointFolder
            {
                public const string Name = "Default entry point folder";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000415D9538DBF8C461F91A9D0BC38D78093");
                /// <summary>
                /// DefaultEntryPointFolder ends in 0F00 while the other role and folder tags here
                /// end in 1F00, the same split DepartmentTemplate shows for its default entry point
                /// folder.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x37050F00);
            }

            public static class RequiredFolders
            {
                public const string Name = "Required folders";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000419953785BAD549A7A8039C5BAFCB2CAB");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x37011F00);
            }

            public static class DepartmentFolders
            {
                public const string Name = "Department folders";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E23B68DA3165428786AE292E44349AA3");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x37021F00);
            }

            public static class PublicFolders
            {
                public const string Name = "Public folders";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045CE085E8B8564ED78AC7197D587E2A57");
                /// <summary>
                /// This class shares its Name with DepartmentTemplate.Attributes.PublicFolders, but
                /// its identifier and tag differ (0x37031F00 against 0x39031F00).
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x37031F00);
            }

			public static class NotificationFolders
			{
				public const string Name = "Notification folders";

				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A5F46B489D8E428AB8EB0034CB0E2290");
				/// <summary>
				/// NotificationFolders takes 0x501D1F00, which lies outside the 0x3701 to 0x3706
				/// run used by the other attributes in this class.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x501D1F00);
			}
        }
    }
}
