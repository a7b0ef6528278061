/*
 * Reports queue outcomes for signature status records: a record dropped on error is logged with
 * its document ID and error message, while success needs no action.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using Dravodor.TemplateLibrary.Queue;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue
{
    internal class ProcessingErrorNotify : IProcessingErrorNotify
    {
        private readonly ITrace _Log;
        public ProcessingErrorNotify(ITrace log)
        {
            _Log = log ?? throw new ArgumentNullException(nameof(log));
        }
        public void RemovedFromQueueOnError(IQueueObject queueObject)
        {
            // The cast throws InvalidCastException for a queue object that is not a QueueRecord.
            QueueRecord item = (QueueRecord)queueObject;
            var id = item.DocumentID;
            _Log.Error("Signature status apply error document: " + id.ToStringRepresentation() + " " + item.ErrorMessage);
        }
        public void RemovedFromQueueOnSuccess(IQueueObject queueObject)
        {

        }
    }
}
