// Gap: DocumentProcessor marks each incoming document it creates with
// EDMS.Schema.EDI.IncomingLetter.Attributes.FromEDIServiceDocument, an attribute of the EDMS schema's
// EDI extension of the incoming letter. No part holds that schema class nor its property tag (nor the
// schema XML that would define it): the attribute is written in its plainest form, with a newly assigned
// tag, on the category the processor files incoming documents under (resources/
// Schema.DocumentExtender.Category.EDI.Incoming.BaseDocument.xml, 020 BaseDocumentIncoming).
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.EDI
{
    internal static class IncomingLetter
    {
        internal static class Attributes
        {
            internal static class FromEDIServiceDocument
            {
                public const string Name = "FromEDIServiceDocument";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x2AB0000B);
            }
        }
    }
}
