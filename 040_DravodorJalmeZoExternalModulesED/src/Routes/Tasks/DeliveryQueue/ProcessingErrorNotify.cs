/*
 * Receives the queue's removal callbacks. An object dropped on error has its ErrorMessage traced
 * as an error, and successful removals are ignored.
 */
using System;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
	internal class ProcessingErrorNotify : IProcessingErrorNotify
	{
		private ITrace _Log;
		
		public ProcessingErrorNotify(ITrace log)
		{
			_Log = log ?? throw new ArgumentNullException("log");
		}
		
		public void RemovedFromQueueOnError(IQueueObject queueObject)
		{
			_Log.Error(queueObject.ErrorMessage);
		}
		
		public void RemovedFromQueueOnSuccess(IQueueObject queueObject)
		{
		}
	}
}
