/*
 * A completion token passed from BeginUpdate to EndUpdate. It holds the result, any exception, and
 * an event that stays signalled once the worker finishes.
 */
using System;
using System.Threading;

namespace Dravodor.JalmeZo.PluginsUpdater
{
    public class UpdateAsyncResult : IAsyncResult
    {
        private AutoResetEvent _Event;

        public UpdateAsyncResult()
        {
            _Event = new AutoResetEvent(false);
        }

        public object AsyncState { get; set; }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                return _Event;
            }
        }

        public bool CompletedSynchronously { get; set; }

        public bool IsCompleted
        {
            get
            {
                // WaitOne(0) on an auto-reset event consumes the signal, so Set restores it and
                // later waits still see completion.
                if (_Event.WaitOne(0))
                {
                    _Event.Set();
                    return true;
                }
                return false;
            }

            set
            {
                // Setting false has no effect; completion cannot be undone.
                if (value)
                {
                    _Event.Set();
                }
            }
        }

        public AsyncCallback Callback { get; set; }

        public DS.IProgressCallbackEx ProgressCallback { get; set; }

        public Boolean Result { get; set; }

        public Exception Exception { get; set; }
    }
}
