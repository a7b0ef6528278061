/*
 * Applies read status for a task, given the OIDs of its author and its executor.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ReadStatus
{
    internal interface IReadStatusOnDelivery
    {
        void ApplyReadStatus(OID taskID, OID authorID, OID executorID);
    }
}
