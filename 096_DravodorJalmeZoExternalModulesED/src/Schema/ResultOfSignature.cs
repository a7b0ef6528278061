/*
 * Adds a ResultOfSignature group to the partial Approval class. It holds the category's const name
 * and readonly OID, reached as Approval.ResultOfSignature.Category.OID, and declares no
 * attributes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class ResultOfSignature
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Approval.Result of signature";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A62A7E5BB2E34910A2D4452C1E76EB07");
            }
        }
    }
}
