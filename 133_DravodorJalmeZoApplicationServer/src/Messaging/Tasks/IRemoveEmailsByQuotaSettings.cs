/*
 * Count limits for messages in the inbox and sent folders.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Tasks
{
    internal interface IRemoveEmailsByQuotaSettings
    {
        int InboxFolderMaximumMessages { get; }
        int SentFolderMaximumMessages { get; }
    }
}
