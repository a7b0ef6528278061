using System;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Base of the remotable disposable classes, with the same Dispose pattern as Disposable:
    /// Dispose() runs Dispose(true), the finalizer runs Dispose(false).
    /// </summary>
    public abstract class DisposableMarshalByRefObject : MarshalByRefObject, IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        ~DisposableMarshalByRefObject()
        {
            Dispose(false);
        }
    }
}
