using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Dravodor.TemplateLibrary.IO
{
    /// <summary>
    /// Watches folder trees for changes. Any change sets CurrentState to DirectoryChanged; once
    /// the folders have stayed quiet for the settle time the state returns to Idle and
    /// OnUpdateComplited is raised.
    /// </summary>
    public class FolderWatcher : Disposable
    {
        private const int SettleMilliseconds = 5000;

        private readonly List<FileSystemWatcher> _Watchers = new List<FileSystemWatcher>();
        private readonly Timer _SettleTimer;
        private readonly object _Lock = new object();
        private FolderWatcherState _CurrentState = FolderWatcherState.Idle;

        public event EventHandler OnUpdateComplited;

        /// <summary>
        /// Folders that do not exist are skipped.
        /// </summary>
        public FolderWatcher(string[] folderPaths)
        {
            _SettleTimer = new Timer(_Settled, null, Timeout.Infinite, Timeout.Infinite);
            foreach (string folderPath in folderPaths)
            {
                if (!Directory.Exists(folderPath))
                    continue;
                FileSystemWatcher watcher = new FileSystemWatcher(folderPath);
                watcher.IncludeSubdirectories = true;
                watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.Size;
                watcher.Changed += _Changed;
                watcher.Created += _Changed;
                watcher.Deleted += _Changed;
                watcher.Renamed += _Changed;
                watcher.EnableRaisingEvents = true;
                _Watchers.Add(watcher);
            }
        }

        public FolderWatcherState CurrentState
        {
            get
            {
                lock (_Lock)
                    return _CurrentState;
            }
        }

        private void _Changed(object sender, FileSystemEventArgs e)
        {
            lock (_Lock)
            {
                _CurrentState = FolderWatcherState.DirectoryChanged;
                _SettleTimer.Change(SettleMilliseconds, Timeout.Infinite);
            }
        }

        private void _Settled(object state)
        {
            lock (_Lock)
                _CurrentState = FolderWatcherState.Idle;
            EventHandler handler = OnUpdateComplited;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (FileSystemWatcher watcher in _Watchers)
                    watcher.Dispose();
                _Watchers.Clear();
                _SettleTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
