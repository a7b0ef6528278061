/*
 * Holds the container view names as constants, which compile into each caller's code.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.MailingContainer
{
    public static class ViewNames
    {
        public const string ContainerViewAllName = @"All";
        public const string ContainerViewOutboxName = @"Outbox";
        public const string ContainerViewInboxName = @"Inbox";
    }
}
