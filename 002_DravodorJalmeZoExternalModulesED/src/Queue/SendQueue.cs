/*
 * Declares the application's send queue as the library queue with no extra behaviour: the
 * processor, error notifier, reloader, clock, trace, processing block count, retry delay in
 * minutes and failure threshold all go straight to the base constructor.
 */
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue
{
    // Очередь
    class SendQueue : Dravodor.TemplateLibrary.Queue.Queue
    {
        public SendQueue(
            IQueueObjectProcessor processor,
            IProcessingErrorNotify processingErrorNotify,
            IQueueReloader queueReloader,
            IDateSupplier dateSupplier,
            ITrace trace,
            int processingBlockCount,
            int nextAttemptToProcessMinutes,
            int failThreshold)
            : base(processor, processingErrorNotify, queueReloader, dateSupplier, trace, processingBlockCount, nextAttemptToProcessMinutes, failThreshold)
        {
        }
    }
}
