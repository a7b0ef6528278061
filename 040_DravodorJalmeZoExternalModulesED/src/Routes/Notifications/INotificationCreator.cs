/*
 * Declares creating route notifications. Two members are marked obsolete and point callers to
 * NotificationManager; only the overload that also takes a task type and an activation container
 * form name is left unmarked. Both CreateNotificationInternal overloads return an OID, while
 * CreateNotification returns nothing.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications
{
	internal interface INotificationCreator
	{
		[Obsolete ("Вместо этого метода использовать NotificationManager")]
		void CreateNotification (OID routeOID, OID pointOID, OID author, OID executor, String contents, ObjectProperty propNotificationMode, ObjectProperty propCoordinationResult);

        [Obsolete("Вместо этого метода использовать NotificationManager")]
        OID CreateNotificationInternal(OID routeOID, OID linkedDocument, OID author, OID executor, String contents);

        OID CreateNotificationInternal(OID routeOID, OID linkedDocument, OID author, OID executor, String contents, OID taskType, String activateContainerFormUniqueName);
	}
}
