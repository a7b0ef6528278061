/*
 * Adds a conditional vise point category to the partial Approval class, with its OID and one
 * attribute; the category's name places it under routes rather than approval. The attribute
 * couples a const name about continuing to the next points if cancelled with a static readonly tag
 * from PropertyTag.FromUInt32. Callers read it as
 * Approval.VisePointConditional.Attributes.ContinueNextPointsIfCancelled.Tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class VisePointConditional
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Routes.Vise point.Conditional";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EAA066EAFF674189859C87B81FBF752E");
            }

            public static class Attributes
            {
                public static class ContinueNextPointsIfCancelled
                {
                    public const string Name = "Continue next points if cancelled";
                    public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x6E9A000B);
                }
            }
        }
    }
}
