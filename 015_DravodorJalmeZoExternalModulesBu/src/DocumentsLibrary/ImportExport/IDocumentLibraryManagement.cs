using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    /// <summary>
    /// Интерфейс для управления библиотекой типов документов
    /// </summary>
    public interface IDocumentLibraryManagement : IDisposable
    {
        /// <summary>
        /// Экспорт библиотеки типов документов
        /// </summary>
        /// <returns>Xml-файл</returns>
        StreamEx Export(OID libraryOID);
        /// <summary>
        /// Импорт библиотеки типов документов 
        /// </summary>
        /// <returns>Xml-файл</returns>
        StreamEx Import();
    }

    /// <summary>
    /// Extends the base interface with an export that also carries a schema group; Export and
    /// Import remain available.
    /// </summary>
    public interface IDocumentLibraryManagement2 : IDocumentLibraryManagement, IDisposable
    {
        /// <summary>
        /// Экспортировать библиотеку документов
        /// </summary>
        /// <param name="libraryOID">Идентификатор библиотеки</param>
        /// <param name="schemaGroupOID">Группа схем</param>
        /// <param name="schemaGroupName">Имя группы схем</param>
        Dravodor.JalmeZo.ApplicationServer.IO.StreamEx Export2(OID libraryOID, OID schemaGroupOID, string schemaGroupName);
    }
}
