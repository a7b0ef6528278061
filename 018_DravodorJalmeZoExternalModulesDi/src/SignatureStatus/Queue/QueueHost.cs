/*
 * Assembles and owns the background queue that updates document signature statuses. The
 * constructor wires a StatusEvaluator, ObjectProcessor, ProcessingErrorNotify and Reloader around
 * one session and one shared DateSupplier. It then builds the queue with a block count of 10, a
 * 23-minute next attempt delay and a fail threshold of 3, and creates a timer over it with a
 * 12-second interval and an initial 120 seconds.
 */
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue.Reload;
using Dravodor.JalmeZo.ApplicationServer;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue
{
    internal class QueueHost : Disposable
    {
        private const int _TIMER_INTERVAL_INITIAL_SECONDS = 120;
        private const int _TIMER_INTERVAL_SECONDS = 12;
        private const int _PROCESSING_BLOCK_COUNT = 10;
        private const int _NEXT_ATTEMPT_MINUTES = 23;
        private const int _FAIL_THRESHOLD = 3;
        private Dravodor.TemplateLibrary.Queue.Queue _Queue;
        private QueueTimer _Timer;
        public QueueHost(ISession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }
            var obj = session.ObjectDataManager;
            var dateSupplier = new DateSupplier();
            var statusEvaluator = new StatusEvaluator(obj);
            var op = new ObjectProcessor(session, statusEvaluator, dateSupplier, TraceSources.Main.Instance);
            var pe = new ProcessingErrorNotify(TraceSources.Main.Instance);
            var rl = new Reloader(dateSupplier, obj);
            _Queue = new Dravodor.TemplateLibrary.Queue.Queue(op, pe, rl, dateSupplier, TraceSources.Main.Instance, _PROCESSING_BLOCK_COUNT, _NEXT_ATTEMPT_MINUTES, _FAIL_THRESHOLD);
            _Timer = new QueueTimer(_Queue, _TIMER_INTERVAL_SECONDS, _TIMER_INTERVAL_INITIAL_SECONDS, TraceSources.Main.Instance);
        }
        public IQueue Queue
        {
            get
            {
                return _Queue;
            }
        }
        /// <summary>
        /// The timer is disposed before the queue it was given, and both are released only on
        /// explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Timer.Dispose();
                _Queue.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
