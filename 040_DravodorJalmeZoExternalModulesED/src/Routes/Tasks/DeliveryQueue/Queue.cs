/*
 * Extends the template library queue with DeliverToDocumentExecution, which flags a route point
 * through the flag manager and then enqueues a QueueRecord pairing the point with its document.
 * All scheduling, threshold and timing settings are passed unchanged to the base queue.
 */
using System;
using DS;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
	
	internal class Queue : Dravodor.TemplateLibrary.Queue.Queue, IDeliveryQueue
	{
		private IFlagManager _FlagManager;
		
		public Queue(IQueueObjectProcessor processor, 
		                IProcessingErrorNotify processingErrorNotify,
		                IQueueReloader queueReloader,
		                IDateSupplier dateSupplier,
		                ITrace trace,
		                int processingBlockCount, 
		                int nextAttemptToProcessMinutes, 
		                int failThreshold, 
		                IFlagManager flagManager
		                ) :
			base (processor, processingErrorNotify, queueReloader, dateSupplier, 
			      trace, processingBlockCount, nextAttemptToProcessMinutes, failThreshold)
		{
			_FlagManager = flagManager ?? throw new ArgumentNullException("flagManager");
		}
		
		public void DeliverToDocumentExecution(OID pointID, OID documentID)
		{
			// The flag is set first and the record enqueued second, so the flag is already in
			// place when ObjectProcessor checks it.
			_FlagManager.MarkAsRequiredProcessing(pointID);
			QueueRecord record = new QueueRecord(pointID, documentID);
			base.AddToQueue(record);
		}
	}
}
