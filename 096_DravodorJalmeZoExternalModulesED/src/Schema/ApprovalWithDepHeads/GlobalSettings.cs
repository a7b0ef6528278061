/*
 * Provides the name and OID of a global-settings extension category and the tag of its single
 * attribute. If OID.FromString or PropertyTag.FromUInt32 throws during static initialization, the
 * runtime raises TypeInitializationException for that nested class. Every later access to that
 * class then fails the same way.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ApprovalWithDepHeads
{
    public static class GlobalSettings
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Global settings.Approval with department head";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046FC3F9A221E2426BB2CD53D9EAB54287");
        }

        public static class Attributes
        {
            public static class IgnoreStopFlagIfNoResultUsersFoundOnApprovalWorkflowBuild
            {
                public const string Name = "Ignore stop flag if no result users found on approval workflow build";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x62B1000B);
            }
        }
    }
}
