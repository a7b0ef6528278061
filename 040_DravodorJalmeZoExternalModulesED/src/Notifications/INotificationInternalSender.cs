/*
 * Declares sending a notification and returning a NotificationInfo result.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications
{
	internal interface INotificationInternalSender
	{
		NotificationInfo SendNotification (NotificationInfo notificationInfo);
	}
}
