using System;

namespace Dravodor.TemplateLibrary.DisposableHelpers
{
    /// <summary>
    /// Base of disposable classes that refuse work once disposed: Dispose() runs Dispose(true)
    /// once, the finalizer runs Dispose(false), and CheckDisposed throws after disposal.
    /// </summary>
    public abstract class DisposableBase : IDisposable
    {
        private bool _Disposed;

        public void Dispose()
        {
            if (_Disposed)
                return;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            _Disposed = true;
        }

        /// <summary>
        /// Throws ObjectDisposedException once the object has been disposed.
        /// </summary>
        protected void CheckDisposed()
        {
            if (_Disposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        ~DisposableBase()
        {
            Dispose(false);
        }
    }
}
