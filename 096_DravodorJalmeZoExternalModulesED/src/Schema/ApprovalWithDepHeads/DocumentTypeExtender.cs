/*
 * Defines the identifiers of a document-type extension category and one attribute within it. Code
 * that reads or writes that attribute uses
 * Attributes.ApprovalOnlyWithTheImmediateDepartmentHead.Tag, and the const Name is the matching
 * label. The category itself is found by Category.ID.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ApprovalWithDepHeads
{
    public static class DocumentTypeExtender
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document type.Approval with department head";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C809D99171474D6B8EEAC31DE07E6A4E");
        }

        public static class Attributes
        {
            public static class ApprovalOnlyWithTheImmediateDepartmentHead
            {
                public const string Name = "Approval only with the immediate department head";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x60D2000B);
            }
        }
    }
}
