/*
 * A List<T> that watches the thread that created it with a threading timer, first after 1 second
 * and then every 5 seconds, and disposes itself once that thread is no longer alive. Disposing
 * stops the timer and clears the items. The _disposed flag makes later calls do nothing.
 * Subclasses extend Dispose(bool) to release their own resources.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Dravodor.FUIS
{
    public class ThreadStaticList<T> : List<T>, IDisposable
    {
        private readonly Timer _timer;
        private bool _disposed;

        public ThreadStaticList(int capacity)
            : base(capacity)
        {
            // The creating Thread is passed as the timer state, so the callback can check that
            // thread from a thread-pool thread.
            _timer = new Timer(new TimerCallback(CheckThread), Thread.CurrentThread, 1000, 5000);
        }

        ~ThreadStaticList()
        {
            Dispose(false);
        }

        private void CheckThread(object info)
        {
            // The check runs on a thread-pool thread, so Dispose, including any subclass override,
            // runs there too.
            if (!((Thread)info).IsAlive)
            { Dispose(); }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool IsDisposed
        { get { return _disposed; } }
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            { return; }
            // On the finalizer path disposing is false, and the timer and items are left alone.
            if (disposing)
            {
                _timer.Dispose();
                Clear();
            }
            _disposed = true;
        }
    }
}
