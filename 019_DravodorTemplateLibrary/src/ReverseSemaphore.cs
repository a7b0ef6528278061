using System;
using System.Threading;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// A counter that is signalled while it stands at zero: Increment when a piece of work
    /// starts, Decrement when it ends, WaitOne to wait until no work is left.
    /// </summary>
    public class ReverseSemaphore : IDisposable
    {
        private readonly ManualResetEvent _Zero = new ManualResetEvent(true);
        private readonly object _Lock = new object();
        private int _Count;

        public void Increment()
        {
            lock (_Lock)
            {
                if (_Count++ == 0)
                    _Zero.Reset();
            }
        }

        public void Decrement()
        {
            lock (_Lock)
            {
                if (_Count == 0)
                    throw new InvalidOperationException("The count is already zero.");
                if (--_Count == 0)
                    _Zero.Set();
            }
        }

        public bool WaitOne()
        {
            return _Zero.WaitOne();
        }

        public bool WaitOne(int millisecondsTimeout, bool exitContext)
        {
            return _Zero.WaitOne(millisecondsTimeout, exitContext);
        }

        public void Dispose()
        {
            _Zero.Close();
        }
    }
}
