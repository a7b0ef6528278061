/*
 * Fixed string names for the All, Outbox and Inbox views of a messages container.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer
{
    public static class ViewNames
    {
        public const string ContainerViewAllName = @"All";
        public const string ContainerViewOutboxName = @"Outbox";
        public const string ContainerViewInboxName = @"Inbox";
    }
}
