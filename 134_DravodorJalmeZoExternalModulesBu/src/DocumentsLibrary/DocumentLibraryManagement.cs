using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.TemplateLibrary;
using System.Globalization;
using System.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary
{
    /// <summary>
    /// Менеджер библиотек и проч.
    /// </summary>
    public class DocumentLibraryManagement
        : DisposableMarshalByRefObject
        , ImportExport.IDocumentLibraryManagement2
    {

        #region Private fields
        private ISession _Session;
        private CultureInfo _ServerCulture;
        #endregion // Private fields

        #region Constructor
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="session"></param>
        public DocumentLibraryManagement(ISession session)
        {
            _Session = session;
            // Captured once per instance; later changes to the solution culture are not seen by
            // this object.
            _ServerCulture = _Session.LocalizationManager.SolutionCultureInfo;
        }
        #endregion // Constructor

        #region Private methods
        /// <summary>
        /// Настраивает культуру потока текущей с культуру сервера
        /// </summary>
        private void _SetupThreadCulture()
        {
            // Export runs with the server culture on the calling thread and leaves it set there
            // afterwards.
            Thread.CurrentThread.CurrentCulture = _ServerCulture;
            Thread.CurrentThread.CurrentUICulture = _ServerCulture;
        }
        #endregion Private methods

        #region Implementation IDocumentLibraryManagement
        /// <summary>
        /// Экспорт библиотеки
        /// </summary>
        /// <param name="libraryOID">OID библиотеки</param>
        /// <returns>XML файл библиотеки</returns>
        public StreamEx Export(DS.OID libraryOID)
        {
            _SetupThreadCulture();

            var exporter = new Exporter(_Session, libraryOID);
            return exporter.Export();
        }

        #endregion // Implementation IDocumentLibraryManagement

        #region Implementation IDocumentLibraryManagement2
        /// <summary>
        /// Экспорт библиотеки
        /// </summary>
        /// <param name="libraryOID">OID библиотеки</param>
        /// <param name="schemaGroupOID">OID группы схем</param>
        /// <param name="schemaGroupName">Имя новой группы схем</param>
        /// <returns>XML файл библиотеки</returns>
        public StreamEx Export2(DS.OID libraryOID, DS.OID schemaGroupOID, string schemaGroupName)
        {
            _SetupThreadCulture();
            // The schema group values are set before Export is called, so the exporter sees them.
            var exporter = new Exporter(_Session, libraryOID) { SchemaGroupOID = schemaGroupOID, SchemaGroupName = schemaGroupName };
            return exporter.Export();
        }
        #endregion // Implementation IDocumentLibraryManagement2

        #region Implementation ExternalAdapters
        /// <summary>
        /// Импорт библиотеки
        /// </summary>
        /// <remarks>
        /// Передача всего файла за однин поток система не позволяет так как сериализация может привести к исчерпанию доступной оперативной памяти.
        /// Методика импорта:
        /// 1. Клиент запрашивает этот метод для получения потока для импорта который затем передает серверу.
        /// 2. Сервер забирает файл посекционно пишит его на диск. В классе поток расширеный на процесс импорта который запускает
        /// свой процесс после закрытия потока учитывающий особенности функциональности.
        /// Библиотека импортируется во временную папку.
        /// </remarks>
        /// <returns>Поток для импорта</returns>
        public StreamEx Import()
        {
            // Creates an empty temporary file on disk; the client streams the library into it in
            // sections rather than as one serialized block.
            string tmpFileName = Path.GetTempFileName();
            // The buffered stream owns the file handle; the import starts only when the returned
            // stream is disposed.
            return new ImportStreamEx(
                new BufferedStream(File.Create(tmpFileName)), tmpFileName, _Session);
        }
        #endregion // Implementation ExternalAdapters
    }

    /// <summary>
    /// Поток для импорта библиотек
    /// </summary>
    public class ImportStreamEx : StreamExWrapper
    {
        public ImportStreamEx(Stream src, string fileName , ISession session)
            : base(src)
        {
            FileName = fileName;
            Session = session;
        }

        /// <summary>
        /// Путь и имя файла библиотеки для импорта
        /// </summary>
        public string FileName { get; private set; }
        /// <summary>
        /// Сессия
        /// </summary>
        public ISession Session { get; private set; }

        /// <summary>
        /// Вызывает закрытие потока и начало импорта
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The base dispose runs first so the buffer is flushed and the file closed before it
            // is reopened for reading.
            base.Dispose(disposing);

            // Закрытие потока и начало импорта
            if (disposing)
            {
                // Runs only on explicit dispose; an exception from the import surfaces from
                // Dispose. The temporary file is deleted afterwards.
                try
                {
                    using (var stream = File.Open(FileName, FileMode.Open, FileAccess.Read))
                    {
                        var importer = new Importer(Session, stream);
                        importer.Import();
                    }
                }
                finally
                {
                    File.Delete(FileName);
                }
            }
        }
    }
}
