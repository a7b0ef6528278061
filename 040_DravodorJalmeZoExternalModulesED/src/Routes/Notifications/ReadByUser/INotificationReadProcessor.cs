/*
 * Declares processing modification events for a list of object IDs. The notification ID set is
 * passed by ref, so an implementation can replace it for the caller.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using System.Collections.Generic;
using DD = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.ReadByUser
{
    internal interface INotificationReadProcessor
    {
        void ProcessNotifications(IList<EventHolderModified2> eventHolders, IList<DD> objectIDsList, ref ApplicationServer.Utilities.TemplateLibrary.OIDSet notificationsIDs);
    }
}
