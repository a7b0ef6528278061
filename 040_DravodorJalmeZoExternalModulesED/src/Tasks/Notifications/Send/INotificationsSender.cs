/*
 * Sends a notification message for an array of task OIDs with a given NotificationType.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Send
{
    internal interface INotificationsSender
    {
        void SendNotificationMessage(OID[] taskOIDs, NotificationType notificationsType);
    }
}
