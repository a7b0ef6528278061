using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer
{
    /// <summary>
    /// Шаблон для отображения списка сообщений для конкретной папки,
    /// например, для отображения входящих.
    /// </summary>
    public interface IMailingInplaceContainerForm
    {

		/// <summary>
		/// NewMailCreated event is raised when new mail is created, without attaches or with it.
		/// But if event raised, MailForm shouldn't be shown. If subscriber handled this event,
		/// subscriber itself should shows the editing mail form.
		/// </summary>
		event NewMailEventHandler NewMailCreated;    	
    	
    	
        ///<summary>
        /// Show subject window for create new message without attaches.
		/// Event NewMailCreated raised instead of showing mail form.		
        ///</summary>
        void NewMail();

        ///<summary>
        /// Show open file dialog before show subject window for create new mail 
        ///</summary>
        void NewMaiWithAttaches();
    }
    
    
    /// <summary>
    /// None marks a message created without attachments; WithAttaches marks one created after the
    /// open file dialog.
    /// </summary>
    public enum MessageCreationType{ WithAttaches, None }
    
    public delegate void NewMailEventHandler(object sender, NewMailEventArgs e);
    
}
