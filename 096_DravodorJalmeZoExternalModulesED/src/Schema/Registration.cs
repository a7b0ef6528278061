/*
 * Contributes a Registration group to the partial Approval class, holding the category's name and
 * OID and one attribute, EDMS_FIELD_REPORT_DATE. That attribute is known by both an OID and a
 * property tag. Its tag is built with PropertyTag.FromInt32 rather than FromUInt32; the literal
 * fits in an int, so it is passed as a signed value.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static partial class Approval
    {
        public static class Registration
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Approval.Registration";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049D98E14A420F47B39A6765A70512AE86");
            }

            public static class Attributes
            {
                public static class EDMS_FIELD_REPORT_DATE
                {
                    public const string Name = "EDMS_FIELD_REPORT_DATE";

                    public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041206B0B0988A4994A29923BE673090F8");
                    public readonly static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromInt32(0x50A50040);
                }
            }
        }
    }
}
