/*
 * Answers file-handling questions by combining per-document-type settings with global settings,
 * both injected and required to be non-null at construction. The size limit always comes from the
 * global settings. Allowed extensions come from the document type first and fall back to the
 * global list only when that list is switched on.
 */
using System;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Manager
{
    internal class FileHandlingManager : DisposableMarshalByRefObject, IFileHandling
    {
        private IDocTypeSettings _DocTypeSettings;
        private IGlobalSettings _GlobalSettings;


        public FileHandlingManager(IDocTypeSettings docTypeSettings, IGlobalSettings globalSettings)
        {
            if (docTypeSettings == null)
                throw new ArgumentNullException("docTypeSettings");
            if (globalSettings == null)
                throw new ArgumentNullException("globalSettings");

            _DocTypeSettings = docTypeSettings;
            _GlobalSettings = globalSettings;

        }

        public long MaximumFileSize
        {
            get { return _GlobalSettings.MaximumFileSize; }
        }

        /// <summary>
        /// Получает расширения файлов, допустимых для данного типа документа
        /// </summary>
        /// <param name="documentTypeID">Тип документа</param>
        /// <returns>Массив расширений файлов, допустимых для данного типа документа</returns>
        public string[] GetAllowedFileExtensionsForDocumentType(DS.OID documentTypeID)
        {
            string[] _DocAllowedFileExtensions = _DocTypeSettings.GetAllowedFileExtensionsForDocumentType(documentTypeID);
            // Null and empty are treated alike: a type returning an empty array falls through to
            // the global list, and if global extensions are disabled the caller gets null rather
            // than an empty array.
            if (_DocAllowedFileExtensions != null && _DocAllowedFileExtensions.Length > 0)
            {
                return _DocAllowedFileExtensions;
            }
            else if (_GlobalSettings.EnableGlobalAllowedFileExtensions)
            {
                return _GlobalSettings.GlobalAllowedFileExtensions;
            }
            else
            {
                return null;
            }
        }
    }
}
