using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
    /// <summary>
    /// Создание записи о руководителе подразделения.
    /// </summary>
    internal interface IRecordCreator
    {
        /// <summary>
        /// Returns the OID of the record created for the department.
        /// </summary>
        OID CreateRecord(OID departmentID);
    }
}
