/*
 * Abstract base holding the per-item bookkeeping that Queue reads and updates: processing state,
 * last attempt time, attempt count and last error. Each getter and setter takes the same lock, so
 * single reads and writes are consistent across threads, but a sequence such as reading
 * AttemptCount and then setting it is not one atomic step.
 */
using System;

namespace Dravodor.TemplateLibrary.Queue
{
    public abstract class BaseQueueRecord : IQueueObject
    {
        public State ProcessingState
        {
            get
            {
                lock (_LockRoot)
                {
                    return _ProcessingState;
                }
            }
            set
            {
                lock (_LockRoot)
                {
                    _ProcessingState = value;
                }
            }
        }
        public DateTime LastAttemptProcessingTime
        {
            get
            {
                lock (_LockRoot)
                {
                    return _LastAttemptProcessingTime;
                }
            }
            set
            {
                lock (_LockRoot)
                {
                    _LastAttemptProcessingTime = value;
                }
            }
        }
        public int AttemptCount
        {
            get
            {
                lock (_LockRoot)
                {
                    return _AttemptCount;
                }
            }
            set
            {
                lock (_LockRoot)
                {
                    _AttemptCount = value;
                }
            }
        }
        public string ErrorMessage
        {
            get
            {
                lock (_LockRoot)
                {
                    return _ErrorMessage;
                }
            }
            set
            {
                lock (_LockRoot)
                {
                    _ErrorMessage = value;
                }
            }
        }
        private State _ProcessingState;
        /// <summary>
        /// Starts as DateTime.MinValue, which Queue treats as never attempted, making a new record
        /// eligible at once.
        /// </summary>
        private DateTime _LastAttemptProcessingTime;
        private int _AttemptCount;
        private string _ErrorMessage;
        /// <summary>
        /// Protected so derived classes can guard their own fields with the same lock.
        /// </summary>
        protected object _LockRoot = new object();
    }
}
