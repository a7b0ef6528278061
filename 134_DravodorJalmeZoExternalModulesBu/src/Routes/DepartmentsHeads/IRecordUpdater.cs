using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
    /// <summary>
    /// Обновление имени подразделения в заранее созданной записи о руководящем сотруднике.
    /// </summary>
    internal interface IRecordUpdater
    {
        /// <summary>
        /// Writes the department name into an existing record.
        /// </summary>
        void UpdateRecord(string departmentName, OID recordID);
    }
}
