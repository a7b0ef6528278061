
/*
 * Contracts for looking up department integration settings by user, by department or all at once,
 * and the read-only settings returned.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Department
{
    internal interface IDepartmentFactory
    {
        IDepartmentInfo GetDepartment(DS.OID userID);
        IDepartmentInfo[] GetDepartments();
        IDepartmentInfo GetDepartmentInfo(DS.OID departmentID);
    }

    internal interface IDepartmentInfo
    {
        DS.OID ID { get; }
        string URL { get; }
        string Name { get; }
        DS.OID IncomingDocumentsVchasnoOID { get; }
        string Token { get; }
    }
}
