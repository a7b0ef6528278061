using System;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Base of the disposable classes: Dispose() runs Dispose(true) once from code, the finalizer
    /// runs Dispose(false); derived classes release their resources in the override.
    /// The static helpers dispose a reference that may be null and clear the field that held it.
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

        /// <summary>
        /// Disposes the object unless it is null.
        /// </summary>
        public static void TryDispose(IDisposable disposable)
        {
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Clears the field and then disposes what it held, unless that was null.
        /// </summary>
        public static void TryDisposeAndClear<T>(ref T disposable) where T : IDisposable
        {
            T value = disposable;
            disposable = default(T);
            if (value != null)
                value.Dispose();
        }

        /// <summary>
        /// Like TryDisposeAndClear for a field whose object may or may not be disposable.
        /// </summary>
        public static void TryDisposeAndClearUnknown<T>(ref T value)
        {
            IDisposable disposable = value as IDisposable;
            value = default(T);
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Disposes the object, which must be set, and clears the field.
        /// </summary>
        public static void DisposeAndClear<T>(ref T disposable) where T : class, IDisposable
        {
            disposable.Dispose();
            disposable = null;
        }
    }
}
