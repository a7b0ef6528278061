using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    internal interface IDocVerStore
    {
        /// <summary>
        /// Подгрузить версию документа для организации, 
        /// если ее не знает система
        /// </summary>
        /// <param name="departmentID">Организация</param>
        /// <param name="version">Версия</param>
        /// <returns></returns>
        bool TryGetVersion(OID departmentID, out long version);

        /// <summary>
        /// Сохранить версию документа для организации
        /// </summary>
        /// <param name="departmentID">Организация</param>
        /// <param name="version">Версия</param>
        void SetVersion(OID departmentID, long version);
    }
}
