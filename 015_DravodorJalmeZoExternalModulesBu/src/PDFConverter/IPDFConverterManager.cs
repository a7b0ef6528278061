using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.PDFConverter
{
    /// <summary>
    /// Интерфейс для генерации PDF-файлов
    /// </summary>
    public interface IPDFConverterManager : IDisposable
    {
        /// <summary>
        /// Конвертирует OLE-файл в PDF-файл
        /// </summary>
        /// <param name="wordFileOID">OID контейнера со входными данными</param>
        /// <param name="name">Имя будущего файла (без расширения)</param>
        /// <returns>Поток, связанный с выходными данными</returns>
        StreamEx ConvertWordFileToPDF(OID wordFileOID, string name);
    }
}
