using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
    /// <summary>
    /// Поиск записи о руководящем сотруднике в подразделении (используя слой "Отображение подразделения 1 -
    /// Руководитель подразделения").
    /// </summary>
    internal interface IRecordFinder
    {
        /// <summary>
        /// Returns the record OID for the department head.
        /// </summary>
        OID FindRecord(OID departmentID);
    }
}
