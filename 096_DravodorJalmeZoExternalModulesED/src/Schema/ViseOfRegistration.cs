/*
 * Adds a ViseOfRegistration group to the partial Approval class, holding the category's const name
 * and its readonly OID parsed once by OID.FromString.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class ViseOfRegistration
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Approval.Vise of registration";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000478F7E890A263489996482496F2303CD2");
            }
        }
    }
}
