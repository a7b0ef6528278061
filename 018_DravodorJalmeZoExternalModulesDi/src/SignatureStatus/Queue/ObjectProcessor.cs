/*
 * Handles one queued document: computes its signature status text, stores it on the document, then
 * clears the flag that put the document in the queue.
 */
using DS;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue
{
    internal class ObjectProcessor : IQueueObjectProcessor
    {
        private static readonly TPropertyTag[][] _TAG_REMOVE_QUEUE_FLAG = new TPropertyTag[][] { new TPropertyTag[] { SignatureStatusForDocument.Attributes.FlagAddedToQueue.Tag } };
        private ITrace _Log;
        private IDateSupplier _DateSupplier;
        private ISession _Session;
        private IStatusEvaluator _StatusEvaluator;
        public ObjectProcessor(ISession session, IStatusEvaluator statusEvaluator, IDateSupplier dateSupplier, ITrace log)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
            _StatusEvaluator = statusEvaluator ?? throw new ArgumentNullException(nameof(statusEvaluator));
           
            _DateSupplier = dateSupplier ?? throw new ArgumentNullException(nameof(dateSupplier));
            
            _Log = log ?? throw new ArgumentNullException(nameof(log));
        }
        /// <summary>
        /// The status is computed before the cloned session opens; the writes go through a clone
        /// disposed at the end, with object locks ignored so a locked document is still updated. A
        /// queue object that is not a QueueRecord throws InvalidCastException at the cast.
        /// </summary>
        public void ProcessObject(IQueueObject objectToProcess)
        {
            QueueRecord item = (QueueRecord)objectToProcess;
            var documentID = item.DocumentID;
            var status = _StatusEvaluator.GetStatusDescriptionForDocument(documentID);
            using (var session = _Session.Clone())
            {
                var obj = session.ObjectDataManager;
                using (obj.BeginIgnoreObjectLocks())
                {
                    var p = ObjectPropertyBuilder.Create(status, SignatureStatusForDocument.Attributes.DigitalSignatureStatus.Tag);
                    obj.SetProperties(documentID, new DS.ObjectProperty[] { p });
                    // The flag is removed only after the status write succeeds; if SetProperties
                    // throws, the flag stays at 1 and Reloader loads the document again.
                    obj.DeleteProperties(new OID[] { documentID }, _TAG_REMOVE_QUEUE_FLAG);
                }
            }
        }
    }
}
