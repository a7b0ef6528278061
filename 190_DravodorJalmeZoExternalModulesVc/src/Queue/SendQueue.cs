/*
 * Queue of outgoing send records that adds nothing to the library queue. It passes every argument,
 * including processingBlockCount, nextAttemptToProcessMinutes and failThreshold, unchanged to the
 * TQ.Queue constructor.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;
using TQ = Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue
{
    internal class SendQueue : TQ.Queue
    {
        public SendQueue(TQ.IQueueObjectProcessor processor, TQ.IProcessingErrorNotify processingErrorNotify, TQ.IQueueReloader queueReloader, TQ.IDateSupplier dateSupplier, TQ.ITrace trace, int processingBlockCount,
            int nextAttemptToProcessMinutes, int failThreshold)
            : base(processor, processingErrorNotify, queueReloader, dateSupplier, trace, processingBlockCount, nextAttemptToProcessMinutes
                  , failThreshold)
        {

        }
    }
}
