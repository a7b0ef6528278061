/*
 * Queue callbacks for records leaving the queue. Both handlers are empty, so removal after success
 * or after error has no effect here, and the trace and non-delivery services are only stored.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Queue.DeliveryFail;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue
{
    class ProcessingErrorNotify : IProcessingErrorNotify
    {
        public ProcessingErrorNotify(ITrace log, INonDelivered nonDelivered)
        {
            _Log = log ?? throw new ArgumentNullException("log");
            _NonDelivered = nonDelivered ?? throw new ArgumentNullException("nonDelivered");
        }

        public void RemovedFromQueueOnError(IQueueObject queueObject)
        {
        }

        public void RemovedFromQueueOnSuccess(IQueueObject queueObject)
        {

        }

        ITrace _Log;
        INonDelivered _NonDelivered;
    }
}
