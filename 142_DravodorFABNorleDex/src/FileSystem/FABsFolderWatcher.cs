/*
 * Watches one or more folders for .fab files and passes their changes to the folder synchronizer.
 * Initialize rebuilds the watchers and runs a full synchronization, repeated while SynchronizeAll
 * returns true, and only then subscribes to file events. Each event records the latest operation
 * for its path in a shared dictionary and restarts a 5-second one-shot timer, so a burst of events
 * collapses into one batch. The timer callback drains the dictionary under its lock and calls
 * RemoveFAB or SynchronizeFAB for each path. A tick that arrives during a run sets a pending flag,
 * which re-arms the timer when the run ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

using Dravodor.TemplateLibrary;

namespace Dravodor.FAB.NorleDex.FileSystem
{
  class FABsFolderWatcher
    : Disposable
    , IFABsFolderWatcher
  {
    /// <summary>
    /// Debounce delay in milliseconds; every event pushes the next tick this far out.
    /// </summary>
    const int _TIMER_TIMEOUT = 5000;

    const string _FAB_EXT = ".fab";
    const string _FAB_MASK = "*" + _FAB_EXT;

    readonly IFABsFolderSynchronizer _FABsFolderSynchronizer;

    System.Threading.Timer _FileSystemOperationTimer = null;
    System.Diagnostics.TraceSource _Trace = null;

    /// <summary>
    /// Culture captured on the constructing thread, to be applied on the timer's thread-pool
    /// threads.
    /// </summary>
    System.Globalization.CultureInfo _CurrentCultureInfo;

    /// <summary>
    /// Set for the duration of _InternalInitialize.
    /// </summary>
    bool _IsInitializing = false;

    /// <summary>
    /// Flags shared between timer callbacks and SyncInProgress readers; the lock does not guard
    /// them.
    /// </summary>
    volatile bool _InFileSystemOperations = false;
    volatile bool _PendingFileSystemOperationsRequested = false;

    readonly List<System.IO.FileSystemWatcher> _FileSystemWatchers = new List<System.IO.FileSystemWatcher>();
    /// <summary>
    /// Keyed by full path, so only the last event for each file survives: Created then Deleted on
    /// one path leaves just Deleted.
    /// </summary>
    readonly Dictionary<string, FileSystemOperation> _PendingFileSystemOperations = new Dictionary<string, FileSystemOperation>();

    /// <summary>
    /// Constructor
    /// </summary>
    public FABsFolderWatcher(IFABsFolderSynchronizer fabsFolderSynchronizer, TraceSource trace)
    {
      _CurrentCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
      _FABsFolderSynchronizer = fabsFolderSynchronizer
        ?? throw new ArgumentNullException("fabsFolderSynchronizer");

      _Trace = trace ?? throw new ArgumentNullException("trace");
    }

    public void Initialize(params string[] folderPaths)
    {
      if (folderPaths == null || folderPaths.Length == 0)
      {
        throw new ArgumentNullException("folderPaths");
      }

      // Shutdown resets _IsInitializing, so the value is saved and restored around it; if
      // initialization is already running, this call sets up the new watchers and returns without
      // synchronizing.
      bool wasInitializing = _IsInitializing;
      Shutdown();
      _IsInitializing = wasInitializing;

      // The timer is created disarmed with an infinite due time, and only file events arm it.
      _FileSystemOperationTimer = new System.Threading.Timer(_OnTimer);
      _SetTimerTimeout(Timeout.Infinite);

      foreach (var folderPath in folderPaths)
      {
        // Folders that don't exist are skipped without error; if none exist there are no watchers
        // and the synchronizer receives an empty file list.
        if (Directory.Exists(folderPath))
        {
          _FileSystemWatchers.Add(new FileSystemWatcher(folderPath, _FAB_MASK));
        }
      }

      if (_IsInitializing)
      {
        return;
      }
      _InternalInitialize();
    }

    void _InternalInitialize()
    {
      _IsInitializing = true;
      try
      {
        bool useModificationDate = false;
        // Repeats the full sync while the synchronizer returns true; an exception leaves the flag
        // false and ends the loop.
        do
        {
          try
          {
            useModificationDate = _SynchronizeAll();
          }
          catch (Exception err)
          {
            Trace.WriteLine(err.ToString());
          }
        }
        while (useModificationDate);
        // Events are subscribed only after the full sync, so changes made while it runs are not
        // queued.
        _AdviceAllEvents();
      }
      finally
      {
        _IsInitializing = false;
      }
    }

    void _SetTimerTimeout(int dueTime)
    {
      if (_FileSystemOperationTimer == null)
      {
        return;
      }

      _FileSystemOperationTimer.Change(dueTime, Timeout.Infinite);
    }

    bool _SynchronizeAll()
    {
      var folderPaths = new List<string>();
      foreach (var fileSystemWatcher in _FileSystemWatchers)
      {
        var folderFiles = Directory.GetFiles(fileSystemWatcher.Path, fileSystemWatcher.Filter);
        if (folderFiles.Length != 0)
        {
          folderPaths.AddRange(
            folderFiles.Select(
              fileName
              => Path.Combine(fileSystemWatcher.Path, fileName)));
        }
      }
      // Its bool result drives the retry loop in _InternalInitialize.
      return _FABsFolderSynchronizer.SynchronizeAll(folderPaths.ToArray());
    }

    void _AdviceAllEvents()
    {
      foreach (var fileSystemWatcher in _FileSystemWatchers)
      {
        _AdviceEvents(fileSystemWatcher);
      }
    }

    void _UnadviceAllEvents()
    {
      foreach (var fileSystemWatcher in _FileSystemWatchers)
      {
        _UnadviceEvents(fileSystemWatcher);
      }
    }

    void _AdviceEvents(FileSystemWatcher fileSystemWatcher)
    {
      // Increase the internal buffer size to prevent messages loss
      // Note !!! The buffer shouln't go over 64K.
      fileSystemWatcher.InternalBufferSize = 64 * 1024;
      fileSystemWatcher.Created += _FileSystemWatcher_Created;
      fileSystemWatcher.Changed += _FileSystemWatcher_Changed;
      fileSystemWatcher.Deleted += _FileSystemWatcher_Deleted;
      fileSystemWatcher.Renamed += _FileSystemWatcher_Renamed;

      // Raising is enabled last, after every handler is attached.
      fileSystemWatcher.EnableRaisingEvents = true;
    }

    void _UnadviceEvents(FileSystemWatcher fileSystemWatcher)
    {
      // Raising is disabled first, so no event fires while handlers are being detached.
      fileSystemWatcher.EnableRaisingEvents = false;

      fileSystemWatcher.Created -= _FileSystemWatcher_Created;
      fileSystemWatcher.Changed -= _FileSystemWatcher_Changed;
      fileSystemWatcher.Deleted -= _FileSystemWatcher_Deleted;
      fileSystemWatcher.Renamed -= _FileSystemWatcher_Renamed;
    }

    public bool SyncInProgress
    {
      get
      {
        // True while a batch runs, or after a tick arrived during a run and a rerun is due.
        return _InFileSystemOperations || _PendingFileSystemOperationsRequested;
      }
    }

    void _OnTimer(object state)
    {
      // Timer callbacks run on thread-pool threads, so the captured culture is reapplied on each
      // tick.
      System.Threading.Thread.CurrentThread.CurrentCulture = _CurrentCultureInfo;
      System.Threading.Thread.CurrentThread.CurrentUICulture = _CurrentCultureInfo;

      // An overlapping tick only marks the rerun as pending and leaves the queue intact for it.
      if (_InFileSystemOperations)
      {
        _PendingFileSystemOperationsRequested = true;
        _Trace.TraceInformation("FABsFolderWatcher._OnTimer - _PendingFileSystemOperationsRequested = true");
        return;
      }

      _PendingFileSystemOperationsRequested = false;
      _InFileSystemOperations = true;
      try
      {
        _Trace.TraceInformation("FABsFolderWatcher._OnTimer");
        // Disarms the timer; events that arrive during the batch re-arm it.
        _SetTimerTimeout(Timeout.Infinite);

        FileSystemOperation[] fileSystemOperations = null;
        // The queue is copied and cleared under the lock and processed outside it, so event
        // handlers are not blocked while the synchronizer works.
        lock (_PendingFileSystemOperations)
        {
          fileSystemOperations = _PendingFileSystemOperations.Values.ToArray();
          _PendingFileSystemOperations.Clear();
        }

        foreach (var fileSystemOperation in fileSystemOperations)
        {
          // The try around each file keeps one failing file from stopping the rest of the batch.
          try
          {
            switch (fileSystemOperation.Operation)
            {
              case FileSystemOperation.FileSystemOperationEnum.Deleted:
                _FABsFolderSynchronizer.RemoveFAB(fileSystemOperation.FullPath);
                break;
              case FileSystemOperation.FileSystemOperationEnum.Changed:
                _FABsFolderSynchronizer.SynchronizeFAB(fileSystemOperation.FullPath);
                break;
            }
          }
          catch (Exception err)
          {
            Trace.WriteLine(err.ToString());
          }
        }
        _Trace.TraceInformation("FABsFolderWatcher._OnTimer - done");
      }
      catch (Exception err)
      {
        Trace.WriteLine(err.ToString());
      }
      finally
      {
        _InFileSystemOperations = false;
        // Re-arms with the full delay instead of running again at once.
        if (_PendingFileSystemOperationsRequested)
        {
          _SetTimerTimeout(_TIMER_TIMEOUT);
        }
      }
    }


    void _FileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
    {
      // A rename is split into a delete of the old name and a change of the new one; each side
      // counts only if it ends in .fab. The comparison is ordinal and ignores case, so
      // ".FAB" matches too.
      if (string.Compare(Path.GetExtension(e.OldFullPath), _FAB_EXT, StringComparison.OrdinalIgnoreCase) == 0)
      {
        lock (_PendingFileSystemOperations)
        {
          _PendingFileSystemOperations[e.OldFullPath] = new FileSystemOperation()
          {
            FullPath = e.OldFullPath,
            Operation = FileSystemOperation.FileSystemOperationEnum.Deleted
          };
        }
      }

      if (string.Compare(Path.GetExtension(e.FullPath), _FAB_EXT, StringComparison.OrdinalIgnoreCase) == 0)
      {
        lock (_PendingFileSystemOperations)
        {
          _PendingFileSystemOperations[e.FullPath] = new FileSystemOperation()
          {
            FullPath = e.FullPath,
            Operation = FileSystemOperation.FileSystemOperationEnum.Changed
          };
        }
      }
      // The timer restarts even when neither name ends in .fab.
      _SetTimerTimeout(_TIMER_TIMEOUT);
    }

    /// <summary>
    /// Deletions are not filtered by extension here; the watcher's *.fab filter decides which names
    /// arrive.
    /// </summary>
    void _FileSystemWatcher_Deleted(object sender, FileSystemEventArgs e)
    {
      lock (_PendingFileSystemOperations)
      {
        _PendingFileSystemOperations[e.FullPath] = new FileSystemOperation()
        {
          FullPath = e.FullPath,
          Operation = FileSystemOperation.FileSystemOperationEnum.Deleted
        };
      }
      _SetTimerTimeout(_TIMER_TIMEOUT);
    }

    void _FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
    {
      lock (_PendingFileSystemOperations)
      {
        _PendingFileSystemOperations[e.FullPath] = new FileSystemOperation()
        {
          FullPath = e.FullPath,
          Operation = FileSystemOperation.FileSystemOperationEnum.Changed
        };
      }
      _SetTimerTimeout(_TIMER_TIMEOUT);
    }

    /// <summary>
    /// Creation queues Changed, so new files and edited files both go through SynchronizeFAB.
    /// </summary>
    void _FileSystemWatcher_Created(object sender, FileSystemEventArgs e)
    {
      lock (_PendingFileSystemOperations)
      {
        _PendingFileSystemOperations[e.FullPath] = new FileSystemOperation()
        {
          FullPath = e.FullPath,
          Operation = FileSystemOperation.FileSystemOperationEnum.Changed
        };
      }
      _SetTimerTimeout(_TIMER_TIMEOUT);
    }
    #region region Dispose

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        Shutdown();
      }
      base.Dispose(disposing);
    }

    public void Shutdown()
    {
      // With no watchers, only the timer is disposed and _IsInitializing is left unchanged.
      if (_FileSystemWatchers.Count == 0)
      {
        Disposable.TryDisposeAndClear(ref _FileSystemOperationTimer);
        return;
      }
      // During initialization the handlers are not attached yet, so unsubscribing is skipped.
      if (!_IsInitializing)
      {
        _UnadviceAllEvents();
      }

      foreach (var fileSystemWatcher in _FileSystemWatchers)
      {
        fileSystemWatcher.Dispose();
      }
      _FileSystemWatchers.Clear();

      Disposable.TryDisposeAndClear(ref _FileSystemOperationTimer);
      _IsInitializing = false;
    }

    #endregion
  }
}
