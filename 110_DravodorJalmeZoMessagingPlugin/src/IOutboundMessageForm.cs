/*
 * Declares the contract for a form that composes an outgoing message, exposing its action manager,
 * recipient container, subject and reply details, plus events around sending, showing and
 * shutdown. BeforeSend uses CancelEventHandler, so a subscriber can set Cancel. ReplyType lists
 * the reply modes.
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
        IActionManager ActionManager { get; }
        IObjectHolder DocumentToAddInAddressSelectionForm { set; }
        IMailRecipientsContainer MailRecipientsContainer { get; }
        event CancelEventHandler BeforeSend;
        event EventHandler AfterSend;
        event EventHandler AfterShow;
        event EventHandler AfterShutDown;
        ReplyInfo ReplyInfo { get; set; }
        string Subject { get; set; }        
    }

    public enum ReplyType
    {
        None,
        Reply,
        ReplyToAll,
        Forward
    }
}
