/*
 * Keeps an ordered list of queue objects and processes them in bounded batches with timed retries.
 * ProcessQueue picks eligible items under the lock and marks them in processing, then calls the
 * processor outside the lock so additions and other callers are not blocked. Successes are removed
 * and reported; failures move to the end of the list and wait a delay from a fixed minute count or
 * a per-attempt plan, until the attempt count reaches the fail threshold, when they are reported
 * and dropped. A reloader can refill the list at construction and whenever a call finds it empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.TemplateLibrary.Queue
{
    public class Queue :
        Disposable,
        IQueue,
        IQueueProcessing
    {
        /// <summary>
        /// Maximum number of items taken by one ProcessQueue call; for example with 3 and ten
        /// eligible items, the first three in list order are processed.
        /// </summary>
        protected int _ProcessingBlockCount;
        /// <summary>
        /// Fixed retry delay in minutes; stays 0 when the plan constructor is used, which makes
        /// _GetNextAttemptMinutesForObject fall back to the plan.
        /// </summary>
        protected int _NextAttemptToProcessMinutes;
        /// <summary>
        /// Per-attempt retry delays, null when the fixed-minutes constructor is used; the array
        /// passed in is kept by reference.
        /// </summary>
        protected int[] _NextAttemptsMinutesPlan = null;
        /// <summary>
        /// Attempt count at which a failing item is reported through RemovedFromQueueOnError and
        /// dropped instead of retried.
        /// </summary>
        protected int _FailThreshold;
        /// <summary>
        /// Set by Dispose; afterwards AddToQueue throws and ProcessQueue returns, while a call
        /// already running finishes its batch.
        /// </summary>
        protected volatile bool _Disposed = false;

        protected IDateSupplier _DateSupplier;
        protected IQueueObjectProcessor _Processor;
        protected IProcessingErrorNotify _ProcessingErrorNotify;
        protected IQueueReloader _QueueReloader;
        protected ITrace _Trace;

        /// <summary>
        /// Guards _Queue, _RecordsInQueue and _RecordsInProcessing; the processor itself is never
        /// called while it is held.
        /// </summary>
        protected object _LockRoot = new object();
        /// <summary>
        /// Mirrors the contents of _Queue to give a fast duplicate check in AddToQueue; both must
        /// be changed together.
        /// </summary>
        protected HashSet<IQueueObject> _RecordsInQueue = new HashSet<IQueueObject>();
        /// <summary>
        /// Holds the processing order; selection scans from the front, and failed items are
        /// appended to the back.
        /// </summary>
        protected List<IQueueObject> _Queue = new List<IQueueObject>();
        /// <summary>
        /// Items taken by a running ProcessQueue call; other calls skip them until that call ends.
        /// </summary>
        private HashSet<IQueueObject> _RecordsInProcessing = new HashSet<IQueueObject>();

        /// <summary>
        /// Builds a queue whose retry delay follows the plan by attempt count; each plan entry must
        /// be positive.
        /// </summary>
        public Queue(
            IQueueObjectProcessor            processor,
            IProcessingErrorNotify           processingErrorNotify,
            IQueueReloader                   queueReloader,
            IDateSupplier                    dateSupplier,
            ITrace                           trace,
            int                              processingBlockCount,
            int[]                            nextAttemptToProcessMinutesPlan,
            int                              failThreshold)
        {
            if (null == processor)
            {
                throw new ArgumentNullException("processor");
            }
            _Processor = processor;
            if (null == processingErrorNotify)
            {
                throw new ArgumentNullException("processingErrorNotify");
            }
            _ProcessingErrorNotify = processingErrorNotify;
            if (null == queueReloader)
            {
                throw new ArgumentNullException("queueReloader");
            }
            _QueueReloader = queueReloader;
            if (null == dateSupplier)
            {
                throw new ArgumentNullException("dateSupplier");
            }
            _DateSupplier = dateSupplier;
            _Trace = trace;
            if (processingBlockCount <= 0)
            {
                throw new ArgumentException("processingBlockCount");
            }
            _ProcessingBlockCount = processingBlockCount;
            if (null == nextAttemptToProcessMinutesPlan)
            {
                throw new ArgumentNullException("nextAttemptToProcessMinutesPlan");
            }
            if (0 == nextAttemptToProcessMinutesPlan.Length)
            {
                throw new ArgumentException("nextAttemptToProcessMinutesPlan empty", "nextAttemptToProcessMinutesPlan");
            }
            _NextAttemptsMinutesPlan = nextAttemptToProcessMinutesPlan;
            for (int i = 0; i < nextAttemptToProcessMinutesPlan.Length; i++)
            {
                int nextAttemptToProcessMinutesPlanElement = nextAttemptToProcessMinutesPlan[i];
                if (nextAttemptToProcessMinutesPlanElement <= 0)
                {
                    throw new ArgumentException(String.Format("nextAttemptToProcessMinutesPlan[{0}]=={1} must be greater than zero", i, nextAttemptToProcessMinutesPlanElement));
                }
            }
            if (failThreshold <= 0)
            {
                throw new ArgumentException("failThreshold");
            }
            _FailThreshold = failThreshold;
            _ReloadQueue();
        }

        /// <summary>
        /// Builds a queue that waits the same number of minutes before every retry; the plan stays
        /// null.
        /// </summary>
        public Queue(
            IQueueObjectProcessor            processor,
            IProcessingErrorNotify           processingErrorNotify,
            IQueueReloader                   queueReloader,
            IDateSupplier                    dateSupplier,
            ITrace                           trace,
            int                              processingBlockCount,
            int                              nextAttemptToProcessMinutes,
            int                              failThreshold)
        {
            if (null == processor)
            {
                throw new ArgumentNullException("processor");
            }
            _Processor = processor;
            if (null == processingErrorNotify)
            {
                throw new ArgumentNullException("processingErrorNotify");
            }
            _ProcessingErrorNotify = processingErrorNotify;
            if (null == queueReloader)
            {
                throw new ArgumentNullException("queueReloader");
            }
            _QueueReloader = queueReloader;
            if (null == dateSupplier)
            {
                throw new ArgumentNullException("dateSupplier");
            }
            _DateSupplier = dateSupplier;
            _Trace = trace;
            if (processingBlockCount <= 0)
            {
                throw new ArgumentException("processingBlockCount");
            }
            _ProcessingBlockCount = processingBlockCount;
            if (nextAttemptToProcessMinutes <= 0)
            {
                throw new ArgumentException("nextAttemptToProcessMinutes");
            }
            _NextAttemptToProcessMinutes = nextAttemptToProcessMinutes;
            if (failThreshold <= 0)
            {
                throw new ArgumentException("failThreshold");
            }
            _FailThreshold = failThreshold;
            _ReloadQueue();
        }

        /// <summary>
        /// Appends an item; equality is decided by the HashSet, so adding an item already present
        /// by its Equals and GetHashCode throws ApplicationException.
        /// </summary>
        public void AddToQueue(IQueueObject objectToAdd)
        {
            if (_Disposed)
            {
                throw new ObjectDisposedException("Queue");
            }
            lock (_LockRoot)
            {
                if (_RecordsInQueue.Contains(objectToAdd))
                {
                    throw new ApplicationException(String.Format("Object {0} already in queue", objectToAdd));
                }
                _RecordsInQueue.Add(objectToAdd);
                _Queue.Add(objectToAdd);
            }
        }

        public IQueueObject[] GetObjects()
        {
            lock (_LockRoot)
            {
                return _Queue.ToArray();
            }
        }

        private void _RemoveFromQueue(IQueueObject queuedObject)
        {
            lock (_LockRoot)
            {
                _RecordsInQueue.Remove(queuedObject);
                _Queue.Remove(queuedObject);
            }
        }

        /// <summary>
        /// Replaces the whole contents with what the reloader loads, but only when it reports
        /// ReloadRequired; a null or empty load leaves the queue empty.
        /// </summary>
        private void _ReloadQueue()
        {
            lock (_LockRoot)
            {
                if (_QueueReloader.ReloadRequired)
                {
                    _RecordsInQueue.Clear();
                    _Queue.Clear();
                    IQueueObject[] queueObjects = _QueueReloader.Load();
                    if (queueObjects != null &&
                        queueObjects.Length > 0)
                    {
                        foreach (IQueueObject queueObject in queueObjects)
                        {
                            _RecordsInQueue.Add(queueObject);
                            _Queue.Add(queueObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs one batch: selection under the lock, processing outside it, then reordering of
        /// failures and release of the batch.
        /// </summary>
        public void ProcessQueue()
        {
            if (_Disposed)
            {
                return;
            }

            List<IQueueObject> recordsToProcess = null;
            lock (_LockRoot)
            {
                if (0 == _Queue.Count)
                {
                    // An empty queue triggers a reload only; items loaded here are first processed
                    // on the next call.
                    _ReloadQueue();
                    return;
                }

                recordsToProcess = new List<IQueueObject>();
                foreach (IQueueObject queueObject in _Queue)
                {
                    // Skips items claimed by another ProcessQueue call still running on a
                    // different thread.
                    if (_RecordsInProcessing.Contains(queueObject))
                    {
                        continue;
                    }
                    if (queueObject.LastAttemptProcessingTime != DateTime.MinValue)
                    {
                        // Compares fractional minutes, so with a 5-minute delay an item last tried
                        // 4.9 minutes ago is skipped and one tried 5.0 minutes ago is taken.
                        if ((_DateSupplier.Now - queueObject.LastAttemptProcessingTime).TotalMinutes <
                            _GetNextAttemptMinutesForObject(queueObject))
                        {
                            continue;
                        }
                    }
                    recordsToProcess.Add(queueObject);
                    // Claiming the item here, still under the lock, keeps concurrent calls from
                    // processing it twice.
                    _RecordsInProcessing.Add(queueObject);
                    if (recordsToProcess.Count == _ProcessingBlockCount)
                    {
                        break;
                    }
                }
                if (0 == recordsToProcess.Count)
                {
                    return;
                }
            }

            List<IQueueObject> failedRecords = new List<IQueueObject>();
            foreach (IQueueObject queuedObject in recordsToProcess)
            {
                try
                {
                    // Time and count are updated before the processor runs, so a throwing
                    // processor still counts as an attempt and starts the retry delay.
                    queuedObject.LastAttemptProcessingTime = _DateSupplier.Now;
                    queuedObject.AttemptCount = queuedObject.AttemptCount + 1;
                    queuedObject.ProcessingState = State.Processing;
                    _Processor.ProcessObject(queuedObject);
                    // The item leaves the queue before its success notification; an exception from
                    // the notification is only traced and does not mark the item failed.
                    _RemoveFromQueue(queuedObject);
                    queuedObject.ErrorMessage = null;
                    queuedObject.ProcessingState = State.Success;
                    try
                    {
                        _ProcessingErrorNotify.RemovedFromQueueOnSuccess(queuedObject);
                    }
                    catch (Exception e)
                    {
                        if (_Trace != null)
                        {
                            _Trace.Error(String.Format("_ProcessingErrorNotify.RemovedFromQueueOnSuccess {0} error: {1}", queuedObject, e.ToString()));
                        }
                    }
                }
                catch (Exception e)
                {
                    // With failThreshold 3, the first and second failures keep the item for retry,
                    // and the third, where AttemptCount reaches 3, removes it after
                    // RemovedFromQueueOnError, even if that notification throws.
                    queuedObject.ProcessingState = State.Failed;
                    if( _Trace != null )
                    {
                        _Trace.Error(String.Format("Processing {0} error: {1}", queuedObject, e.ToString()));
                    }
                    queuedObject.ErrorMessage = e.ToString();
                    if (queuedObject.AttemptCount >= _FailThreshold)
                    {
                        try
                        {
                            _ProcessingErrorNotify.RemovedFromQueueOnError(queuedObject);
                        }
                        catch (Exception processingErrorNotifyException)
                        {
                            if (_Trace != null)
                            {
                                _Trace.Error(String.Format("_ProcessingErrorNotify.RemovedFromQueueOnError {0} error: {1}", queuedObject, processingErrorNotifyException.ToString()));
                            }
                        }
                        _RemoveFromQueue(queuedObject);
                    }
                    else
                    {
                        failedRecords.Add(queuedObject);
                    }
                }
            }

            if (failedRecords.Count > 0)
            {
                lock (_LockRoot)
                {
                    // Removing then re-adding moves each failed item behind the others, so items
                    // not yet tried come first in the next selection.
                    foreach (IQueueObject queuedObject in failedRecords)
                    {
                        _Queue.Remove(queuedObject);
                    }
                    _Queue.AddRange(failedRecords);
                }
            }

            // Releases the claims taken during selection so later calls may pick these items
            // again.
            lock (_LockRoot)
            {
                foreach (IQueueObject queuedObject in recordsToProcess)
                {
                    _RecordsInProcessing.Remove(queuedObject);
                }
            }
        }

        /// <summary>
        /// Returns the wait before a retry: the fixed minutes if set, else the plan entry for the
        /// attempts made; with plan {5, 15, 60}, AttemptCount 1 gives 5, 3 gives 60, and 7 falls
        /// past the end and gives the last entry, 60. AttemptCount must be at least 1 once a last
        /// attempt time is set, as ProcessQueue ensures by setting both together.
        /// </summary>
        private int _GetNextAttemptMinutesForObject(IQueueObject queueObject)
        {
            if (_NextAttemptToProcessMinutes > 0)
            {
                return _NextAttemptToProcessMinutes;
            }
            if (null == _NextAttemptsMinutesPlan ||
                _NextAttemptsMinutesPlan.Length == 0)
            {
                throw new ApplicationException("_NextAttemptsMinutesPlan not initialized");
            }
            int index = queueObject.AttemptCount - 1;
            if (index < _NextAttemptsMinutesPlan.Length)
            {
                return _NextAttemptsMinutesPlan[index];
            }
            else
            {
                return (_NextAttemptsMinutesPlan.Last());
            }
        }

        /// <summary>
        /// Only marks the queue as disposed; the collections and collaborators are left in place.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
