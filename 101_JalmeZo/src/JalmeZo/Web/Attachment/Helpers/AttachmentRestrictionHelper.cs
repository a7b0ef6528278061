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
                // Keeps attachments whose hidden flag is not set or equals false (as the client's
                // AttachmentContainerView and List below): the upload sets the flag only on hidden files.
                return new TableRestrictionHelper(DS.resOR.ConstVal, new IRestrictionHelper[]
                    {
                        new TableRestrictionHelper(DS.resNOT.ConstVal,new IRestrictionHelper[]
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
