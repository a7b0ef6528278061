/*
 * Drives a queue's ProcessQueue from a thread-pool timer that fires once after the initial delay
 * and is re-armed as a one-shot after each run. Because the callback stops the timer and restarts
 * it only in a finally block, runs from this timer never overlap and the interval counts from the
 * end of one run. Processing exceptions are traced and swallowed so the cycle continues.
 */
using System;

namespace Dravodor.TemplateLibrary.Queue
{
    public class QueueTimer :
        Disposable,
        IQueueTimer
    {
        public QueueTimer(
            IQueueProcessing       queueProcessing,
            int                    timerIntervalInSeconds,
            int                    initialTimerDelaySeconds,
            ITrace                 trace
            )
        {
            if (null == queueProcessing)
            {
                throw new ArgumentNullException("queueProcessing");
            }
            _QueueProcessing = queueProcessing;
            // Interval in whole seconds; for example 30 gives a 30-second pause between runs.
            _TimerMicroSpan = new TimeSpan(0, 0, timerIntervalInSeconds);
            _Trace = trace;
            // A period of -1 ticks disables periodic firing, so each firing is one-shot.
            _Timer = new System.Threading.Timer(_TimerCallback, null, TimeSpan.FromSeconds(initialTimerDelaySeconds), TimeSpan.FromTicks(-1));
        }
        private void _StartTimer()
        {
            if (_Disposed)
            {
                return;
            }
            // Copied to a local because Dispose may set the field to null on another thread; a
            // disposed timer's ObjectDisposedException is ignored.
            System.Threading.Timer timer = _Timer;
            if (timer == null)
            {
                return;
            }
            try
            {
                timer.Change(_TimerMicroSpan, TimeSpan.FromTicks(-1));
            }
            catch (ObjectDisposedException)
            {
            }
        }
        private void _StopTimer()
        {
            System.Threading.Timer timer = _Timer;
            if (timer == null)
            {
                return;
            }
            try
            {
                timer.Change(-1, -1);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void _TimerCallback(object state)
        {
            try
            {
                _StopTimer();
                try
                {
                    if (_Disposed)
                    {
                        return;
                    }
                    try
                    {
                        _QueueProcessing.ProcessQueue();
                    }
                    catch (Exception e)
                    {
                        if (_Trace != null)
                        {
                            _Trace.Error("QueueTimer._TimerCallback: " + e.ToString());
                        }
                    }
                }
                finally
                {
                    // Re-arms even after a failure, but _StartTimer does nothing once disposal has
                    // been marked.
                    _StartTimer();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Thread aborts are rethrown, interruptions are ignored, and any other exception
                // escaping the stop or restart is traced and rethrown.
                throw;
            }
            catch (System.Threading.ThreadInterruptedException)
            {
            }
            catch (Exception e)
            {
                if (_Trace != null)
                {
                    _Trace.Error("QueueTimer._TimerCallback main exception: " + e.ToString());
                }
                throw;
            }
        }
        private TimeSpan _TimerMicroSpan;
        private IQueueProcessing _QueueProcessing;
        System.Threading.Timer _Timer;
        private volatile bool _Disposed = false;
        private ITrace _Trace;

        /// <summary>
        /// Marks disposal, drops the queue reference and disposes the timer; a callback already
        /// running sees the flag and does not re-arm.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Disposed = true;
                _QueueProcessing = null;
                _Timer.Dispose();
                _Timer = null;
            }
            base.Dispose(disposing);
        }
    }
}
