/*
 * Wraps a document-version store. Writes go straight to the database store; when such a write
 * throws, the version is kept in one in-memory slot. A background task then retries the write
 * every 20 seconds until it succeeds or the object is disposed. While a version is pending in
 * memory, reads return it for any department ID without asking the database. SyncManager gives
 * each department its own instance, so there the single slot serves one department.
 */
using System;
using Dravodor.TemplateLibrary;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    // Cached DocVerStore.
    // Shareable between sync.
    internal class DocVerStoreCached : Disposable, IDocVerStore
    {
        private object _LockRoot = new object();

        // store
        private IDocVerStore _DbStore;
        // latest version in memory.
        //  If is null - no new versions
        private long? _VersionInMemory = null;
        // Background task
        private System.Threading.Tasks.Task _Task = null;
        private bool _Disposed = false;

        public DocVerStoreCached(IDocVerStore dbStore)
        {
            _DbStore = dbStore ?? throw new ArgumentNullException(nameof(dbStore));
        }

        #region IDocVerStore

        public void SetVersion(DS.OID departmentID, long version)
        {
            lock (_LockRoot)
            {
                try
                {
                    _DbStore.SetVersion(departmentID, version);
                    // A successful database write clears any pending in-memory version, so later
                    // reads go back to the database.
                    _VersionInMemory = null;
                    return;
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError($"DocVerStoreCached: department {departmentID.ToStringRepresentation()} - {ex} - use memory cache mode");
                }

                _VersionInMemory = version;
                TraceSources.Main.Instance.TraceError($"DocVerStoreCached: department {departmentID.ToStringRepresentation()} - _VersionInMemory: {version}");
                // At most one retry task runs at a time; later failures only replace the pending
                // value that the running task will write.
                if (_Task == null)
                {
                    _Task = new System.Threading.Tasks.Task(() => { _TaskFunc(departmentID); } );
                    _Task.Start();
                }
            }
        }

        public bool TryGetVersion(DS.OID departmentID, out long version)
        {
            lock (_LockRoot)
            {
                if (_VersionInMemory != null)
                {
                    version = _VersionInMemory.Value;
                    return true;
                }

                return _DbStore.TryGetVersion(departmentID, out version);
            }
        }

        #endregion

        // background task for write data to the storage
        private void _TaskFunc(DS.OID departmentID)
        {
            while (_Disposed == false)
            {
                lock (_LockRoot)
                {
                    if (_VersionInMemory != null)
                    {
                        // Runs while already holding _LockRoot; the monitor is re-entrant, so
                        // SetVersion locks again without blocking. If the write still fails, _Task
                        // remains set and no second task is started.
                        SetVersion(departmentID, _VersionInMemory.Value);
                        if (_VersionInMemory == null)
                        {
                            _Task = null;
                            break;
                        }
                    }
                }

                // The wait happens outside the lock, so reads and writes are not blocked during
                // the 20-second pause; the first retry runs at once, without waiting.
                System.Threading.Tasks.Task.Delay(20000).Wait();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only sets the flag: a running retry task notices it after its current 20-second
                // wait ends.
                _Disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
