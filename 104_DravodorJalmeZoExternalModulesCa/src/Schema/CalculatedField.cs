/*
 * Collects fixed schema identifiers for a calculated-field category and its Depends on and Formula
 * attributes: each has a name and an OID parsed from a string, and each attribute also has a
 * property tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

using DS;

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema
{
    public static class CalculatedField
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Calculated fields.Calculated field";

            /// <summary>
            /// Static readonly rather than const because the value comes from a method call, which
            /// runs when the containing class is initialized.
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042BD19A06F6ED428089E8FD3F5667BE96");
        }

        public static class Attributes
        {
            public static class DependsOn
            {
                public const string Name = "Depends on";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AB91AB4360664402A5655B6CE76D7617");
                /// <summary>
                /// Tags are likewise parsed at runtime by PropertyTag.FromString, so they cannot be
                /// const either.
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x9A001F00");
            }

            public static class Formula
            {
                public const string Name = "Formula";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000465889E0EE766431182B6B3FF6633890C");
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x9A01001E");
            }
        }
    }
}
