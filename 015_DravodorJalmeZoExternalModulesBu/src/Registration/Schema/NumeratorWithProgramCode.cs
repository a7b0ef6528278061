/*
 * Holds the category for a numerator with program code and its two attributes, a use-code flag and
 * the code itself. Each attribute has a name, a tag and an identifier.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema
{
    public static class NumeratorWithProgramCode
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Numerator with program code";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("0000000447D297EB6DFF4CDC9D943F1424C0A092");
        }

        public static class Attributes
        {
            public static class UseCode
            {
                /// <summary>
                /// Name is static readonly, as in the registration document schema, so callers read
                /// it at run time instead of having it compiled in.
                /// </summary>
                public static readonly string Name = "Use code";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81FE000B);
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C44A03CBBB284F2AB1E18D61ECD9B7A9");
            }
            public static class Code
            {
                public static readonly string Name = "Code";
                /// <summary>
                /// Code is the only tag in this class with the 0x...0102 ending, which
                /// Schema.AttachedFile.Attributes.Body also uses.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x82000102);
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000043CA6E2FAE2FB48DD853CB670FE73AF89");
            }
        }
    }
}
