/*
 * Carries a newly created message, the way it was created and the window form involved to
 * NewMailCreated subscribers. Deriving from CancelEventArgs gives handlers a Cancel flag. The
 * constructor sets all three properties once, and their setters are private.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.MailingContainer
{
    public class NewMailEventArgs : System.ComponentModel.CancelEventArgs
    {
        public NewMailEventArgs(ObjectModel.Data.IObjectHolder createdMessage, Dravodor.JalmeZo.Messaging.Plugin.MailingContainer.MessageCreationType messageCreationType, ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm form)
        {
            this.CreatedMessage = createdMessage;
            this.MessageCreationType = messageCreationType;
            this.WindowForm = form;
        }
        public ObjectModel.Data.IObjectHolder CreatedMessage { get; private set; }
        public MessageCreationType MessageCreationType { get; private set; }
        public ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm WindowForm { get; private set; }
    }
}
