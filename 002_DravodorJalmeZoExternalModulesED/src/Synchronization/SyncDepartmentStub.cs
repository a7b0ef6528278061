/*
 * Department without synchronization: LastDocVer is a plain property with no store and no ordering
 * checks, and SynchronizationMode is always false.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    // Заглушка для синхронизации отправки (без синхронизации)
    class SyncDepartmentStub : ISyncDepartment
    {
        public SyncDepartmentStub(DS.OID departmentID)
        {
            DepartmentID = departmentID;
        }
        public long LastDocVer { get; set; }
        public DS.OID DepartmentID { get; private set; }
        public bool SynchronizationMode { get { return false; } }
    }
}
