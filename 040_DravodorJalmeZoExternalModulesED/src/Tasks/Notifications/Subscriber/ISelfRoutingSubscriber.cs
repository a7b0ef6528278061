/*
 * One setter that applies a ReminderMethod to the subscriber's method settings.
 */
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Subscriber
{
    internal interface ISelfRoutingSubscriber
    {
        void SetMethodSettings(ReminderMethod method);
    }
}
