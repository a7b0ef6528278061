/*
 * Reports queue items dropped because of an error by writing the point ID and the item's error
 * message to the trace. Items that finish successfully are not reported.
 */
using System;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue
{
    public class ProcessingErrorNotify : IProcessingErrorNotify
    {
        private ITrace _Trace;

        public ProcessingErrorNotify(ITrace trace)
        {
            _Trace = trace ?? throw new ArgumentNullException("trace");
        }

        public void RemovedFromQueueOnError(IQueueObject queueObject)
        {
            // The cast requires the queue to hold only IPointQueueObject items; any other item
            // throws InvalidCastException here.
            IPointQueueObject queueObject_ = (IPointQueueObject)queueObject;

            _Trace.Error("ClosePointQueue.RemovedFromQueueOnError " + queueObject_.PointID.ToStringRepresentation() + " - " + queueObject.ErrorMessage);
        }

        public void RemovedFromQueueOnSuccess(IQueueObject queueObject)
        {
        }
    }
}
