/*
 * Passes the new message, how it was created and the form made for it to NewMailCreated
 * subscribers; as CancelEventArgs it also carries a Cancel flag. The constructor sets all three
 * values once.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.ComponentModel;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer
{
    public class NewMailEventArgs : CancelEventArgs
    {
        
        public NewMailEventArgs(IObjectHolder createdMessage, MessageCreationType messageCreationType, IWindowForm form)
        {
            CreatedMessage = createdMessage;
            MessageCreationType = messageCreationType;
            WindowForm = form;
        }
        
        public IObjectHolder CreatedMessage { get; private set; }
        public MessageCreationType MessageCreationType { get; private set; }
        public IWindowForm WindowForm { get; private set; }
		
    }
}
