using System;
using Dravodor.JalmeZo.ApplicationServer.IO;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Scanning
{
    /// <summary>
    /// Интерфейс для распознавания отсканированных документов
    /// </summary>
    public interface IOCRManager : IDisposable
    {
        /// <summary>
        /// Распознает документ
        /// </summary>
        /// <param name="destinationDocumentID"> Объект, содержащий результат распознавания</param>
        /// <param name="format"> Формат, в котором требуется сохранить результат распознавания</param>
        /// <param name="fileName"> Имя файла результата распознавания</param>
        StreamEx PerformOCR(OID destinationDocumentID, OcrFormat format, string fileName);

        /// <summary>
        /// Создает задание на распознавание
        /// </summary>
        /// <param name="destinationDocumentID">Объект, содержащий результат распознавания</param>
        /// <param name="format"> Формат, в котором требуется сохранить результат распознавания</param>
        void BeginOCR(OID destinationDocumentID, OcrFormat format);

        /// <summary>
        /// Добавляет изображение в очередь на распознавание
        /// </summary>
        /// <returns>Поток, куда мы можем писать данные</returns>
        Dravodor.JalmeZo.ApplicationServer.IO.StreamEx AddToQueue();

        /// <summary>
        /// Закончить распознавание и записать в OID результат работы
        /// </summary>
        void EndOCR();
    }

    /// <summary>
    /// Формат выходных данных OCR
    /// </summary>
    [Flags]
    public enum OcrFormat
    {
        /// <summary>
        /// Формат word docx
        /// </summary>
        docx = 0,

        /// <summary>
        /// Формат word RTF
        /// </summary>
        rtf = 0x0001,

        /// <summary>
        /// формат LibreOffice
        /// </summary>
        odt = 0x0002,

        /// <summary>
        /// формат pdf
        /// </summary>
        pdf = 0x0004,

        /// <summary>
        /// Values are flags, but docx is 0, so a docx flag cannot be tested with a bitwise AND.
        /// </summary>
        xlsx = 0x0008
    }
}
