/*
 * Returns the ISyncDepartment state for one department, looked up by OID.
 */
using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    internal interface ISyncManager
    {
        ISyncDepartment GetDepartmentSync(OID departmentID);
    }
}
