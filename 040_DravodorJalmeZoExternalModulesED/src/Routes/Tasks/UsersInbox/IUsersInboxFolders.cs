/*
 * Maps executor OIDs and a list of delivery folders to an array of inbox folder OIDs.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.UsersInbox
{
    internal interface IUsersInboxFolders
    {
        DS.OID[] GetUsersInboxFolders(DS.OID[] executorOIDs, IList<TaskDeliveryFolder> deliveryFolders);
    }
}
