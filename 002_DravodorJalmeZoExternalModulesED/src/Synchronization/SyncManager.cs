/*
 * Hands out one synchronization object per department ID. It creates each one on first request as
 * a SyncDepartment backed by its own cached version store over the session's object data manager.
 * Lookup and creation happen under one lock, so concurrent callers for the same ID get the same
 * instance.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    internal class SyncManager : ISyncManager
    {
        private ISession _Session;
        private object _LockRoot = new object();

        /// <summary>
        /// The OID comparer makes separate OID instances with the same value share one entry.
        /// </summary>
        private Dictionary<DS.OID, ISyncDepartment> _Departments = new Dictionary<DS.OID, ISyncDepartment>(OID.EqualityComparer.Instance);

        public SyncManager(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        public ISyncDepartment GetDepartmentSync(DS.OID departmentID)
        {
            lock (_LockRoot)
            {
                ISyncDepartment result;

                // Entries are created on first request and never removed, so an instance lives as
                // long as this manager.
                if (!_Departments.TryGetValue(departmentID, out result))
                {
                    var ds = new DocVerStoreCached(new DocVerStore(_Session.ObjectDataManager));
                    result = new SyncDepartment(_Session, departmentID, ds);
                    _Departments[departmentID] = result;
                }

                return result;
            }
        }
    }
}
