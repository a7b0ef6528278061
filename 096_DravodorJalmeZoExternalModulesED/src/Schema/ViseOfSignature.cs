/*
 * Adds a ViseOfSignature group to the partial Approval class, exposing the category's const name
 * and readonly OID as Approval.ViseOfSignature.Category.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class ViseOfSignature
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Approval.Vise of signature";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004808A082599964553ACBBA6CF5706BAAD");
            }
        }
    }
}
