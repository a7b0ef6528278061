/*
 * Declares a messages container with a single nullable flag, ShowCreateButton, which can be true,
 * false or null.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging;
using Dravodor.JalmeZo.Messaging.Plugin.MailingContainer;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer
{
    public interface IMessagesContainer
    {
        Boolean? ShowCreateButton { get; set; }                   
    }
}
