using System.Collections.Generic;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue
{
    /// <summary>
    /// Queue for checkpoint closing; the constants are intended defaults, and the values actually
    /// used are those passed to the constructor.
    /// </summary>
    public class QueueForPointClose : Queue
    {
        /// <summary>
        /// Размер выборки объектов для обработки.
        /// </summary>
        public const int PROCESSING_BLOCK_COUNT = 5;

        /// <summary>
        /// Интервал времени намерения следующей обработки объекта.
        /// </summary>
        public const int NEXT_ATTEMPT_MINUTES = 5;

        /// <summary>
        /// Количество перезапусков до регистрации объекта как провалившегося
        /// </summary>
        public const int FAIL_THRESHOLD = 3;

        /// <summary>
        /// Timer period and start delay in seconds, e.g. first run 30 s after start, then every 5
        /// s.
        /// </summary>
        public const int TIMER_INTERVAL_SECONDS = 5;
        public const int TIMER_INITIAL_DELAY_SECONDS = 30;

        public QueueForPointClose(IQueueObjectProcessor processor, IProcessingErrorNotify processingErrorNotify, IQueueReloader queueReloader,
            IDateSupplier dateSupplier, ITrace trace, int processingBlockCount, int nextAttemptToProcessMinutes, int failThreshold)
            : base(processor, processingErrorNotify, queueReloader, dateSupplier, trace, processingBlockCount, nextAttemptToProcessMinutes, failThreshold)
        {
        }
    }
}
