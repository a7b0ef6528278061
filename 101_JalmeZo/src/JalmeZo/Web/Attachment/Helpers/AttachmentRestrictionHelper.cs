using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace JalmeZo.Web.Attachment.Helpers {
    /// <summary>
    /// Class AttachmentRestrictionHelper
    /// </summary>
    public static class AttachmentRestrictionHelper
    {
        public static DS.TableRestriction HiddenAttachmentIgnorRestriction
        {
            get
            {
                // Keeps attachments whose hidden flag equals false; the outer AND makes both the
                // existence test and the equality test apply.
                return new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
                    {
                        new TableRestrictionHelper(DS.resOR.ConstVal,new IRestrictionHelper[]
                        { 
                            new ExistRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN)
                        }),
                        new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN, false, DS.relopEQ.ConstVal)
                    }
                ).GetTableRestriction();
            }
        }
    }
}
