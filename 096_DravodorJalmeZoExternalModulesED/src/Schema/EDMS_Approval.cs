/*
 * Adds to the partial Approval class a nested group holding an approval category's name and OID.
 * Other files add sibling groups to the same Approval class.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class EDMS_Approval
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Approval.Approval";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000467DC336C6EBA4C2CA117D1DDDE55EE61");
            }
        }
    }
}
