using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller
{
    /// <summary>
    /// Интерфейс для индивидуальных настроек по типам документов.
    /// </summary>
    internal interface IDocTypeSettings
    {
        /// <summary>
        /// Получить список допустимых расширений файлов для указанного типа докуиента.
        /// </summary>
        /// <param name="documentTypeID">Тип документа.</param>
        /// <returns>Массив расширений файлов</returns>
        string[] GetAllowedFileExtensionsForDocumentType(OID documentTypeID);
        /// <summary>
        /// Перезагрузить из БД записи для указанного списка значений.
        /// </summary>
        /// <param name="documentTypeID">ID типа документа.</param>
        void ReloadDocumentType(OID documentTypeID);
        /// <summary>
        /// Перезагрузить из БД записи для указанного списка расширений файлов.
        /// </summary>
        /// <param name="recordID">ID записи.</param>
        void ReloadRecord(OID recordID);
    }
}
