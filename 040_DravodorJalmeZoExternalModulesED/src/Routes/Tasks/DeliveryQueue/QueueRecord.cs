/*
 * A queue entry naming the route point to link and the document to link it into, as created by
 * Queue.DeliverToDocumentExecution.
 */
using DS;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
	internal class QueueRecord : BaseQueueRecord
	{
		public QueueRecord(OID routePointID, OID linkedDocumentID)
		{
			RoutePointID = routePointID;
			LinkedDocumentID = linkedDocumentID;
		}
		
		public OID RoutePointID{ get; set; }
		public OID LinkedDocumentID{ get; set; }
	}
}
