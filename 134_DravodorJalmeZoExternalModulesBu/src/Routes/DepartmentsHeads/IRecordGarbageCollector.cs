using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
    /// <summary>
    /// Удаление всех вспом. объектов, тесно связанных с подразделениями.
    /// </summary>
    internal interface IRecordGarbageCollector
    {
        /// <summary>
        /// Удаление всех объектов. Используется когда подразд. уже удалено.
        /// </summary>
        void CleanUpAfterDepartmentRemoved(OID departmentID);
        /// <summary>
        /// Удаление только вспомогательного объекта, если он уже никому не нужен. Используется когда руководитель все еще использует объект.
        /// </summary>
        void CleanUpAfterDepartmentHeadUserDetached(OID departmentID);
    }
}
