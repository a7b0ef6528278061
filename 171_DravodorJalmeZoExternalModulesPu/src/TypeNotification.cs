/*
 * Enumerates notification kinds: new mail, new, deadline or expired tasks, and new documents.
 */
namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public enum TypeNotification
    {
        NewMail,
        NewTask,
        NewDeadlineTask,
        ExpiredTask,
        NewDocument
    }
}
