/*
 * Adds no members, so it offers MailMessageHelper's CreateFormForNewMessage and its settings
 * saving unchanged.
 */
using Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Messaging.Plugin {
	public class NewMailMessageHelper : MailMessageHelper {

	}
}
