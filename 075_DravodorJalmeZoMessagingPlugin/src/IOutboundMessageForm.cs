/*
 * Declares what the messaging plugin needs from a form that composes outgoing mail: its action
 * manager, send and lifecycle events, recipients, reply context and a document for address
 * selection.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	public interface IOutboundMessageForm
	{
		IActionManager ActionManager { get;}
		
		/// <summary>
		/// Handlers get CancelEventArgs, so they can ask for sending to be cancelled.
		/// </summary>
		event CancelEventHandler BeforeSend;
		
		event EventHandler AfterSend;
		
		event EventHandler AfterShow;
		
		event EventHandler AfterShutDown;
		
		IMailRecipientsContainer MailRecipientsContainer { get; }
		ReplyInfo ReplyInfo { get; set; }
		
		IObjectHolder DocumentToAddInAddressSelectionForm { set; }

	}
}
