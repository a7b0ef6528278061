using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Интерфейс "Поиск нумератора".
    /// </summary>
    internal interface INumeratorFinder
    {
        /// <summary>
        /// Выполняет поиск номератора по уникальному имени.
        /// </summary>
        /// <param name="departmentID">OID подразделения, в котором выполнять поиск.</param>
        /// <param name="uniqueName">Уникальное имя искомого нумератора.</param>
        /// <returns>OID найденного нумератора, в противном случае выбрасывается
        /// исключение JalmeZo.ApplicationServer.ObjectDataManagment.NotFoundException.
        /// </returns>
        DS.OID FindNumeratorByUniqueName(DS.OID departmentID, string uniqueName); 
    }
}
