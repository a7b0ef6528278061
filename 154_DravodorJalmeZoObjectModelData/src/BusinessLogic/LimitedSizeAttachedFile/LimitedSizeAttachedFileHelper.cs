namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LimitedSizeAttachedFile
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Text;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings;
    using Dravodor.TemplateLibrary;
    using DS;

    /// <summary>
    /// Предоставляет способы для проверки добавляемого файла.
    /// </summary>
    public class LimitedSizeAttachedFileHelper : Disposable
    {
        #region Fields

        private readonly IJalmeZoSession _Session;
        private IFileHandling _FileHandling;
        private object _LockRoot = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="session">Сессия к базе данных объектной модели.</param>
        public LimitedSizeAttachedFileHelper(IJalmeZoSession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            this._Session = session;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the module lazily with double-checked locking; the first check avoids the lock
        /// once it is loaded.
        /// </summary>
        private void _LoadManager()
        {
            if (this._FileHandling != null)
            {
                return;
            }

            lock (this._LockRoot)
            {
                if (this._FileHandling != null)
                {
                    return;
                }

                this._FileHandling = (IFileHandling)this._Session.ExternalModuleManager.GetExternalModuleInterface(
                    "Business logic",
                    typeof(IFileHandling).FullName);
            }
        }

        /// <summary>
        /// Освобождает все ресурсы используемые объектом.
        /// </summary>
        /// <param name="disposing">Указывает, следует ли освобождать и управляемые и неуправляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // Errors while disposing the module are swallowed so base disposal always runs.
            if (disposing)
            {
                try
                {
                    TryDispose((IDisposable)this._FileHandling);
                }
                catch (Exception)
                { 
                }
            }

            base.Dispose(disposing);
        } 

        /// <summary>
        /// Получает список расширений присоединенных файлов.
        /// </summary>
        /// <param name="categoryOID">Идентификатор объекта класса категории документа.</param>
        /// <returns>Список расширений присоединенных файлов.</returns>
        public string[] GetAllowedFileExtensions(OID categoryOID)
        {
            this._LoadManager();
            return this._FileHandling.GetAllowedFileExtensionsForDocumentType(categoryOID);
        }

        /// <summary>
        /// Проверяет является ли расширение присоединенного файла допустимым.
        /// </summary>
        /// <param name="attachmnentFileName">Полное имя присоединенного файла.</param>
        /// <param name="categoryOID">Идентификатор объекта класса категории документа.</param>
        /// <returns>
        /// Значение равное <b>true</b> если указанное расширение присоединенного файла является допустимым,
        /// иначе -- <b>false</b>.
        /// </returns>
        public bool IsValidAttachmnentExtensions(string attachmnentFileName, OID categoryOID)
        {
            this._LoadManager();
            string[] fileExtensions = this._FileHandling.GetAllowedFileExtensionsForDocumentType(categoryOID);
            // No configured extensions means any file type is allowed.
            if (fileExtensions == null || fileExtensions.Length == 0)
            {
                return true;
            }

            string fileExtension = this._GetFileExtension(attachmnentFileName);

            // Files without a usable extension are accepted.
            if (string.IsNullOrEmpty(fileExtension))
            {
                return true;
            }

            foreach (string fileExt in fileExtensions)
            {
                // Case-insensitive comparison, so "PDF" matches "pdf".
                if (string.Compare(fileExt, fileExtension, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Проверяет является ли размер присоединенного файла допустимым.
        /// </summary>
        /// <param name="attachemntFileSize">Размер присоединенного файла, предназначенного для проверки.</param>
        /// <returns>
        /// Значение равное <b>true</b> если указанный размер присоединенного файла является допустимым,
        /// иначе -- <b>false</b>.
        /// </returns>
        public bool IsValidFileSize(long attachemntFileSize)
        {
            this._LoadManager();
            long maxSizeOfAttachedFileInKilobytes = this._FileHandling.MaximumFileSize;
            // A maximum of -1 means no size limit.
            if (maxSizeOfAttachedFileInKilobytes == -1)
            {
                return true;
            }

            // The maximum is in kilobytes, so the argument must be in kilobytes as well; the
            // comparison is inclusive.
            return attachemntFileSize <= maxSizeOfAttachedFileInKilobytes;
        }

        private string _GetFileExtension(string attachmnentFileName)
        {
            string fileExtension = Path.GetExtension(attachmnentFileName);
            if (string.IsNullOrEmpty(fileExtension))
            {
                return string.Empty;
            }

            // Path.GetExtension returns text like ".pdf"; splitting on dots gives two parts, and
            // the second is returned without the dot.
            string[] splittedExtension = fileExtension.Split(new char[] { '.' });
            if (splittedExtension == null || splittedExtension.Length != 2)
            {
                return string.Empty;
            }

            return splittedExtension[1];
        }

        /// <summary>
        /// Получает фильтр который необходимо использовать в диалоговом окне выбора файла присоединяемого к
        /// документу.
        /// </summary>
        /// <param name="categoryOID">Идентификатор объекта класса категории документа.</param>
        /// <returns>Строковое значение фильтра.</returns>
        public string GetOpenDialogFilter(OID categoryOID)
        {
            this._LoadManager();
            string[] fileExtensions = this._FileHandling.GetAllowedFileExtensionsForDocumentType(categoryOID);
            if (fileExtensions == null || fileExtensions.Length == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();

            // Gives a filter like "label |*.pdf;*.doc"; the label comes once, before the first
            // pattern.
            foreach (string extension in fileExtensions)
            {
                if (builder.Length != 0)
                {
                    builder.Append(";");
                }
                else
                {
                    builder.AppendFormat("{0} |", Resources.PermittedTypesMessage);

                }

                builder.AppendFormat("*.{0}", extension);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Получает сообщение о невалидном расширении присоединенного файла.
        /// </summary>
        /// <param name="attachmnentName">Имя файла присоединенного файла.</param>
        /// <returns>Строка сообщения.</returns>
        public string InvalidFileTypeMessage(string attachmnentName)
        {
            // The file name argument is not used in the message.
            return Resources.NotAlloawedAddFileText;
        }

        /// <summary>
        /// Получает сообщение о невалидном размере присоединенного файла.
        /// </summary>
        /// <param name="attachmnentName">Имя файла присоединенного файла.</param>
        /// <param name="attachemntSize">Размер файла присоединенного файла в килобайтах.</param>
        /// <returns>Строка сообщения.</returns>
        public string InvalidFileSizeMessage(string attachmnentName, long attachemntSize)
        {
            this._LoadManager();
            long maxSizeOfAttachedFileInKilobytes = this._FileHandling.MaximumFileSize;
            // Both sizes are passed in kilobytes and converted to megabytes for display.
            return string.Format(
                Resources.ExceedsMaxSizeText,
                attachmnentName,
                SizeConverter.ConvertKilobytesToMegabytes(attachemntSize),
                SizeConverter.ConvertKilobytesToMegabytes(maxSizeOfAttachedFileInKilobytes));
        }

        #endregion
    }
}
