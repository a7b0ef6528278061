/*
 * Keeps the last document version of one department through an IDocVerStore, with every read and
 * write under a lock. Reads clamp negative values to zero. Writes only move the version forward
 * and ignore values that are zero or below.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    // Синхронизацция отправки для определенного подразделения
    class SyncDepartment : ISyncDepartment
    {
        private ISession _Session;
        private IDocVerStore _DocVerStore;

        public DS.OID DepartmentID { get; private set; }
        /// <summary>
        /// Always true, which is how callers tell this class apart from the unsynchronized variant.
        /// </summary>
        public bool SynchronizationMode { get { return true; } }

        private object _LockRoot = new object();

        public SyncDepartment(ISession session, DS.OID departmentID, IDocVerStore docVerStore)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
            if (departmentID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException(departmentID.ToStringRepresentation() + " IsEmptyOrUnspecified", nameof(departmentID));
            }
            DepartmentID = departmentID;
            _DocVerStore = docVerStore ?? throw new ArgumentNullException(nameof(docVerStore));
        }

        public long LastDocVer
        {
            get
            {
                return _GetLastDocVer();
            }
            set
            {
                _SetLastDocVer(value);
            }
        }


        // получить последнее значение LastDocVer при синхронизированной отправке
        private long _GetLastDocVer()
        {
            lock (_LockRoot)
            {
                long result;
                // The found flag is ignored here; whatever value the store puts out is used, and a
                // negative one becomes 0.
                _DocVerStore.TryGetVersion(DepartmentID, out result);
                if (result < 0)
                {
                    result = 0;
                }
                return result;
            }
        }

        // применить новую величину LastDocVer при синхронизированной отправке 
        private void _SetLastDocVer(long lastDocVer)
        {
            lock (_LockRoot)
            {
                long cur;
                bool exists = _DocVerStore.TryGetVersion(DepartmentID, out cur);

                bool write = false;
                // A stored value larger than the new one is kept, for example a stored 10 is not
                // replaced by 8.
                if (exists && cur > lastDocVer)
                {
                    // Нельзя перезаписывать существующую
                    return;
                }

                // A write happens only for a strictly larger positive value: stored 10 and new 12
                // writes 12; new 10, 0 or -1 writes nothing.
                if (cur < lastDocVer && lastDocVer > 0)
                {
                    write = true;
                }

                if (write)
                {
                    _DocVerStore.SetVersion(DepartmentID, lastDocVer);
                    TraceSources.Main.Instance.TraceInformation($"LastDocVer updated in department: {lastDocVer}  (department: {DepartmentID.ToStringRepresentation()})");
                }
            }
        }
    }
}
