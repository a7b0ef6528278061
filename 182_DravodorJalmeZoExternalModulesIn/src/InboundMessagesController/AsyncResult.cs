/*
 * Carries the caller's state and completion callback for an asynchronous operation that reports
 * itself as never completed synchronously. The worker calls CallCallback when it is done and can
 * store a failure in Exception.
 */
using System;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InboundMessagesController
{
    class AsyncResult : IAsyncResult
    {
        System.AsyncCallback _Callback;
        object _State;
        public AsyncResult(object state, AsyncCallback callback)
        {
            _State = state;
            _Callback = callback;
        }
        public AsyncCallback AsyncCallback
        {
            get { return _Callback; }
        }

        public object AsyncState
        {
            get { return _State; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted { get; set; }

        public WaitHandle AsyncWaitHandle
        {
            // No wait handle is provided, so callers must rely on the callback or poll
            // IsCompleted.
            get { throw new NotSupportedException(); }
        }

        internal void CallCallback()
        {
            // IsCompleted is set before the callback runs, so the callback already sees the
            // operation as completed.
            IsCompleted = true;
            if (this.AsyncCallback != null)
            {
                this.AsyncCallback(this);
            }                
        }

	    public Exception Exception
	    {
	        get;
	        set;
	    }
    }
}
