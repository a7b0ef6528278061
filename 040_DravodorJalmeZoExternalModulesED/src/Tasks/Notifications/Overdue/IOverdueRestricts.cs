/*
 * Builds table restrictions for overdue notifications; unlike the approach set, none takes a day
 * window.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Overdue
{
    internal interface IOverdueRestricts
    {
        TableRestrictionHelper GetRestrictionNotNotified();
        /// <summary>
        /// Notified variants take an interval in minutes, and only this one also takes a
        /// notification count.
        /// </summary>
        TableRestrictionHelper GetRestrictionForNotified(short notificationsСount, short intervalBetweenNotificationsMinutes);
        TableRestrictionHelper GetRestrictionForNotifiedNoCounter(short intervalBetweenNotificationsMinutes);
    }
}
