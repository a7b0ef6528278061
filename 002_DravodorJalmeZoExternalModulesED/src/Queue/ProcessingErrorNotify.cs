/*
 * Implements the queue's hooks for objects removed after an error or after success, with neither
 * removal callback doing anything.
 */
using System;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.DeliveryFail;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue
{
    // уведомитель об ошибках при работе с очередью
    class ProcessingErrorNotify : IProcessingErrorNotify
    {
        private ITrace _Log;
        private INonDelivered _NonDelivered;

        /// <summary>
        /// Both the trace and the non-delivered store are required; null throws
        /// ArgumentNullException.
        /// </summary>
        public ProcessingErrorNotify(ITrace log, INonDelivered nonDelivered)
        {
            _Log = log ?? throw new ArgumentNullException(nameof(log));
            _NonDelivered = nonDelivered ?? throw new ArgumentNullException(nameof(nonDelivered));
        }

        #region IProcessingErrorNotify
        public void RemovedFromQueueOnError(IQueueObject queueObject)
        {

        }

        public void RemovedFromQueueOnSuccess(IQueueObject queueObject)
        {

        }
        #endregion
    }
}
