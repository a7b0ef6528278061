/*
 * Sends generated PDFs by mail. _SendByMail opens a new outbound message form with the PDF
 * attached, and once that message is saved to the server it is linked as a child of the held
 * object under the mailing attribute. The messaging helper and the outbox category are both
 * fetched on first use and cached in fields for the life of the manager.
 */
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.QRCodes.UI;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    internal class PdfActionFileManager : PdfActionFileManagerBasic
    {
        private MessagingHelper _MessagingHelper;
        private ICategoryDescriptionHolder _OutboxMessageCategory;

        public PdfActionFileManager(IObjectHolder objectHolder, IInplaceFormCollectionContainer inplaceFormCollectionContainer, IViewSite viewSite, IBaseControlWithQuietActivation baseControlWithQuietActivation)
            : base(objectHolder, inplaceFormCollectionContainer, viewSite, baseControlWithQuietActivation)
        {
        }

        /// <summary>
        /// The category is set before the form is created so the new message takes it, and the
        /// AfterSave handler is attached before Show so a save made from the form is not missed.
        /// </summary>
        protected override void _SendByMail(string destPDFFileName, DS.OID sourceFileID)
        {
            MessagingHelper.OutboundMessageCategory = OutboxMessageCategory;
            IObjectHolder mailObject;
            IWindowForm mailForm = MessagingHelper.CreateNewOutboundMessageForm(out mailObject);
            mailObject.CreateAttachments(new string[] { destPDFFileName });
            mailObject.AfterSave += new AfterSaveObjectHolderEventHandler(_MailObject_AfterSave);
            mailForm.Show();
        }

        /// <summary>
        /// Built once from the logged-in user's session and form manager, which are resolved
        /// through the held object and view site, then reused.
        /// </summary>
        private MessagingHelper MessagingHelper
        {
            get
            {
                if (_MessagingHelper == null)
                {
                    IJalmeZoSession session;
                    IFormManager formManager = SendRepresentingHelper.GetLoggedInUserSessionAndFormManager(_ObjectHolder, _ViewSite, out session);
                    _MessagingHelper = new MessagingHelper(session, formManager);
                }
                return _MessagingHelper;
            }
        }

        private ICategoryDescriptionHolder OutboxMessageCategory
        {
            get
            {
                if (_OutboxMessageCategory != null)
                    return _OutboxMessageCategory;

                ICategoryDescriptionHolder[] categories = _ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryOID });
                // Only a lookup that returns exactly one non-null category is cached. Otherwise
                // null is returned and nothing is stored, so the lookup runs again on the next
                // access.
                if (categories == null || categories.Length != 1 || categories[0] == null)
                    return null;

                _OutboxMessageCategory = categories[0];
                return _OutboxMessageCategory;
            }
        }

        private void _MailObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // A failed save, or one not going to the server, leaves the handler attached, so a
            // later successful server save still links the message.
            if (e.Succeeded && e.SavingToServer)
            {
                IObjectHolder mailObject = (IObjectHolder)sender;
                // Unsubscribing first means the link is added once even if the message is saved
                // again later.
                mailObject.AfterSave -= new AfterSaveObjectHolderEventHandler(_MailObject_AfterSave);
                _ObjectHolder.Session.ObjectDataManager.AddChild(_ObjectHolder.Id, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithMailing.Attributes.Mailing.Tag, mailObject.Id);
            }
        }
    }
}
