/*
 * Base for queue records that holds retry bookkeeping: last attempt time, attempt count, error
 * message and processing state. Each property reads or writes its field under one shared lock, so
 * queue threads never see a torn value.
 */
using System;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue
{
    abstract class QueueRecordBase : IQueueObject
    {
        public DateTime LastAttemptProcessingTime
        {
            get { lock (_LockRoot) return _LastAttemptProcessingTime; }
            set { lock (_LockRoot) _LastAttemptProcessingTime = value; }
        }

        public int AttemptCount
        {
            get { lock (_LockRoot) return _AttemptCount; }
            set { lock (_LockRoot) _AttemptCount = value; }
        }

        public string ErrorMessage
        {
            get { lock (_LockRoot) return _ErrorMessage; }
            set { lock (_LockRoot) _ErrorMessage = value; }
        }

        public State ProcessingState
        {
            get { lock (_LockRoot) return _ProcessingState; }
            set { lock (_LockRoot) _ProcessingState = value; }
        }

        protected QueueRecordBase()
        {
        }

        /// <summary>
        /// Protected so derived records can guard their own fields with the same lock; the lock
        /// covers one property access at a time, so updating two properties together is not atomic.
        /// </summary>
        protected object _LockRoot = new object();

        DateTime _LastAttemptProcessingTime;
        int _AttemptCount;
        string _ErrorMessage;
        State _ProcessingState;
    }
}
