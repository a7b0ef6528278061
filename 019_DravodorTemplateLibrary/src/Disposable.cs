using System;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Base of the disposable classes: Dispose() runs Dispose(true) once from code, the finalizer
    /// runs Dispose(false); derived classes release their resources in the override.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        ~Disposable()
        {
            Dispose(false);
        }
    }
}
