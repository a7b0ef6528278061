/*
 * Looks up department info by user OID or by department OID, or returns all departments as an
 * array.
 */
using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Department
{
    internal interface IDepartmentFactory
    {
        IDepartmentInfo GetDepartment(OID userID);
        IDepartmentInfo[] GetDepartments();
        IDepartmentInfo GetDepartmentInfo(OID departmentID);
    }
}
