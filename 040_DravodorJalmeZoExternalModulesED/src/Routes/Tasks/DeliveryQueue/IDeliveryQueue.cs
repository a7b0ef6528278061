/*
 * A single delivery operation that takes a point OID and a document OID.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
    internal interface IDeliveryQueue
    {
        void DeliverToDocumentExecution(OID pointID, OID documentID);
    }
}
