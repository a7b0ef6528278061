/*
 * Names and identifies a department extension category and its single attribute. The category OID
 * comes from OID.FromString and the attribute tag from PropertyTag.FromUInt32. Both are static
 * readonly, so each is computed once and cannot be reassigned.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ApprovalWithDepHeads
{
    public static class DepartmentExtender
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Department.Approval with department head";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E07FB276E6AE4A28947D0D178A808244");
        }

        public static class Attributes
        {
            public static class DontApprovalWithParentDepartmentHead
            {
                public const string Name = "Dont approval with parent department head";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x60C8000B);
            }

        }
    }
}
