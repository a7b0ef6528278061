using System;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Интерфейс менеджера экспорта цифровой подписи для клиентской части JalmeZo
    /// </summary>
    public interface IDigitalSignatureSinglePackageExport : IDisposable
    {
        /// <summary>
        /// Начинает экспорт подписи
        /// </summary>
        /// <param name="signatureRecordID">Идентификатор записи конверта, где находитсь подпись</param>
        void BeginExport(DS.OID signatureRecordID);

        /// <summary>
        /// Возвращает открытый поток для быстрой выгрузки данных подписи (в случае 1:1)
        /// </summary>
        /// <returns>StreamEx для выгрузки файла подписи</returns>
        StreamEx GetSignatureStreamForDownload();

        /// <summary>
        /// Возвращает название файла подписи
        /// </summary>
        /// <returns>Название файла подписи</returns>
        string GetSignatureFileName();

        /// <summary>
        /// Возвращает название файла подписи
        /// </summary>
        /// <returns>Название файла подписи</returns>
        string GetSignatureFileNameUnique();

    }
}
