/*
 * Holds the processing bookkeeping the queue keeps for each object: state, attempt count, time of
 * the last attempt and the last error text. Each property get and set takes the same lock, so
 * reads and writes of a single value from different threads do not interleave. Two properties read
 * one after the other are not read as one atomic step. Likewise, an increment done by a caller as
 * a get followed by a set takes the lock twice.
 */
using System;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue
{
    // Базовая запись очереди:
    //  (состояние обработки, число состояний, таймштамп последней попытки обработки, тект последней ошибки)
    abstract class QueueRecordBase: IQueueObject
    {
        /// <summary>
        /// Protected so that derived records can guard their own state with the same lock the base
        /// properties use.
        /// </summary>
        protected object _LockRoot = new object();

        #region IProcessQueue

        public System.DateTime LastAttemptProcessingTime 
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
        private System.DateTime _LastAttemptProcessingTime;

        /// <summary>
        /// Stored as a plain int with no range check: the base class itself never increments or
        /// resets it, so any value assigned is kept as is.
        /// </summary>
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

        private int _AttemptCount;
        private string _ErrorMessage;
        private State _ProcessingState;

        #endregion

        /// <summary>
        /// Protected and empty: all fields start at their defaults (zero attempts, default time,
        /// null message, default state) until the queue sets them.
        /// </summary>
        protected QueueRecordBase()
        {

        }
    }
}
