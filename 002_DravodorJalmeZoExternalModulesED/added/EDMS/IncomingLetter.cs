// Gap: DocumentProcessor marks each incoming document it creates with
// EDMS.Schema.EDI.IncomingLetter.Attributes.FromEDIServiceDocument, an attribute of the EDMS schema's
// EDI extension of the incoming letter. No part holds that schema class nor its property tag (nor the
// schema XML that would define it), so the tag cannot be given here without making one up: reading it
// fails as an attribute missing from the schema does, and the document processor's caller logs it.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.EDI
{
    internal static class IncomingLetter
    {
        internal static class Attributes
        {
            internal static class FromEDIServiceDocument
            {
                public const string Name = "FromEDIServiceDocument";

                public static DS.TPropertyTag Tag
                {
                    get { throw new NotSupportedException("The EDMS attribute \"" + Name + "\" (EDI incoming letter) is not defined in this build's schema"); }
                }
            }
        }
    }
}
