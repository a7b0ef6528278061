/*
 * Adds a ViseOfApproval group to the partial Approval class, exposing the category's const name
 * and readonly OID as Approval.ViseOfApproval.Category.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class ViseOfApproval
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Approval.Vise of approval";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BD325E904A424B78A5FA84A7AB4AD1F8");
            }
        }
    }
}
