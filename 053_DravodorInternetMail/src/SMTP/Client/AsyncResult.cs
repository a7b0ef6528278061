using System;
using System.Threading;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// IAsyncResult for a send. The event is created unsignaled and is set once when CallCallback
    /// runs.
    /// </summary>
    internal class AsyncResult : IAsyncResult, IDisposable
    {
        private ManualResetEvent _ManualResetEvent;
        private AsyncCallback _Callback;
        private object _State;

        public AsyncResult(AsyncCallback callback, object state)
        {
            this._ManualResetEvent = new ManualResetEvent(false);
            this._Callback = callback;
            this._State = state;
        }

        /// <summary>
        /// Gets a user-defined object that qualifies or contains information about
        /// an asynchronous operation.
        /// </summary>
        /// <returns>A user-defined object that qualifies or contains information
        /// about an asynchronous operation.</returns>
        public object AsyncState
        { get { return this._State; } }

        /// <summary>
        /// Gets a <see cref="T:System.Threading.ManualResetEvent"></see> that is signaled when an asynchronous operation completes.
        /// </summary>
        /// <returns>A <see cref="T:System.Threading.ManualResetEvent"></see>
        /// that is signaled when an asynchronous operation completes.</returns>
        public ManualResetEvent ManualResetEvent
        { get { return this._ManualResetEvent; } }

        /// <summary>
        /// Gets a wait handle that is signaled when
        /// an asynchronous operation completes.
        /// </summary>
        /// <returns>A wait handle that is signaled
        /// when an asynchronous operation completes.</returns>
        public WaitHandle AsyncWaitHandle
        { get { return this._ManualResetEvent; } }

        /// <summary>
        /// Completion is only reported through CallCallback, so this is always false.
        /// </summary>
        public bool CompletedSynchronously { get { return false; } }

        public bool IsCompleted { get; set; }

        public SendResult[] SendResult { get; set; }

        public AsyncCallback Callback
        { get { return this._Callback; } }

        public void Dispose()
        {
            // Locks together with CallCallback so the event is never set after it has been closed.
            // Dispose can be called more than once; after the first call the event is null.
            lock (this) 
            {
                if (this._ManualResetEvent != null) 
                { 
                    this._ManualResetEvent.Close();
                    this._ManualResetEvent = null;
                }
            }
        }

        /// <summary>
        /// IsCompleted is set before the event is signaled, so a waiter that wakes up sees it as
        /// true. The user callback runs outside the lock, on the thread that called this method.
        /// </summary>
        internal void CallCallback()
        {
            this.IsCompleted = true ;
            lock (this) 
            {
                if ( this.ManualResetEvent != null )
                    this.ManualResetEvent.Set();
            }
            if ( this.Callback != null )
                this.Callback(this);
        }

        internal Exception Exception { get; set; }
    }
}
