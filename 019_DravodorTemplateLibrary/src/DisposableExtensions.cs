using System;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Lets a reference that may be null be disposed as disposable.TryDispose().
    /// </summary>
    public static class DisposableExtensions
    {
        public static void TryDispose(this IDisposable disposable)
        {
            Disposable.TryDispose(disposable);
        }
    }
}
