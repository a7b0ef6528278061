/*
 * Gives the name and OID of a constituent-document category and the tag of one attribute whose
 * Name repeats its identifier. Unlike several categories here, the category field is called OID,
 * so callers write Category.OID rather than Category.ID.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class ConstituentDocument
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Constituent document";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E4240F7EB36247F782FABC53BA342374");
        }

        public static class Attributes
        {
            public static class EDMS_FIELD_SECURITY_TYPE
            {
                public const string Name = "EDMS_FIELD_SECURITY_TYPE";

                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81130F00);
            }
        }
    }
}
