/*
 * Declares watching folder paths, a sync-in-progress flag, shutdown and disposal.
 */
using System;

namespace Dravodor.FAB.NorleDex.FileSystem
{
    interface IFABsFolderWatcher : IDisposable
    {
        void Initialize(params string[]folderPaths);
        bool SyncInProgress { get; }
        void Shutdown();
    }
}
