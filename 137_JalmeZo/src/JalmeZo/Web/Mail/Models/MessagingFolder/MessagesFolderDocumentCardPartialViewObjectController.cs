using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace JalmeZo.Web.Mail.Models.MessagingFolder
{
    /// <summary>
    /// The other half of the partial class in MessagesFolderDocumentCardPartialFormInfo.cs, which the part lacked: that
    /// half reads IsSpecialMessagingFolder. Written after the client's folder form (075 FolderForm), which decides the same.
    /// </summary>
    public partial class MessagesFolderDocumentCardPartialViewObjectController
    {
        /// <summary>
        /// True when the shown folder is one of the user's built-in messaging folders (inbox, outbox, sent messages,
        /// waste basket, drafts, contacts, suggested contacts).
        /// </summary>
        private bool IsSpecialMessagingFolder
        {
            get
            {
                OID[] specialOIDs = _PartialFormModel.ObjectHolder.Session.GetSpecialMessagingFolders(
                    SpecialMessagingFolder.Outbox,
                    SpecialMessagingFolder.Contacts,
                    SpecialMessagingFolder.SentMessages,
                    SpecialMessagingFolder.Inbox,
                    SpecialMessagingFolder.WasteBasket,
                    SpecialMessagingFolder.SuggestedContacts,
                    SpecialMessagingFolder.Drafts);

                if (specialOIDs == null)
                {
                    return false;
                }

                return new HashSet<OID>(specialOIDs, OIDConverter.EqualityComparer.Instance).Contains(_PartialFormModel.ObjectHolder.Id);
            }
        }
    }
}
