/*
 * Adds a Signature group to the partial Approval class, exposing the category's const name and
 * readonly OID as Approval.Signature.Category.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class Signature
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Approval.Signature";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000410C5F39BCF8C4D44B403E1029D7646E4");
            }
        }
    }
}
