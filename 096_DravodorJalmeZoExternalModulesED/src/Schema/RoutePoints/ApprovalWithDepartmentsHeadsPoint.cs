/*
 * Names and identifies a route point category for approval with department heads. Callers read
 * Category.ID, whose OID is fixed after initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.RoutePoints
{
    public static class ApprovalWithDepartmentsHeadsPoint
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Approval.Approval with departments heads";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EB8BC95BFF224A519AB3A07F93EE611A");
        }
    }
}
