/*
 * Builds table restrictions for approaching-deadline notifications, each bounded by a number of
 * days.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Approach
{
    internal interface IApproachRestricts
    {
        TableRestrictionHelper GetRestrictionForNotNotified(int numberOfDays);
        /// <summary>
        /// Only the counter variant takes a notification count; both notified variants take an
        /// interval in minutes.
        /// </summary>
        TableRestrictionHelper GetRestrictionForNotified(int numberOfDays, short notificationsСount, short intervalBetweenNotificationsMinutes);
        TableRestrictionHelper GetRestrictionForNotifiedNoCounter(int numberOfDays, short intervalBetweenNotificationsMinutes);
    }
}
