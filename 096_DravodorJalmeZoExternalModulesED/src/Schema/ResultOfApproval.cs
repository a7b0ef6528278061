/*
 * Adds a ResultOfApproval group to the partial Approval class. It holds the category's const name
 * and readonly OID, reached as Approval.ResultOfApproval.Category.OID, and declares no attributes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class ResultOfApproval
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Approval.Result of approval";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004514C6A57ACA748CAB39ACF9A529C2D67");
            }
        }
    }
}
