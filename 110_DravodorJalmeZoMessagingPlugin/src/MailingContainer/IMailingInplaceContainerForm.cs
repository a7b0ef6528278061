/*
 * Declares a form contract with two new-mail actions and a NewMailCreated event typed by
 * NewMailEventHandler.
 */
using Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.Messaging.Plugin.MailingContainer
{
    public interface IMailingInplaceContainerForm
    {
        void NewMail();
        void NewMaiWithAttaches();
        event NewMailEventHandler NewMailCreated;
    }
}
