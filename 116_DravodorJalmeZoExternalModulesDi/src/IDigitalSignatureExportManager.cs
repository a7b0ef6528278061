using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Интерфейс менеджера экспорта цифровой подписи в .zip архив для ICC
    /// </summary>
    public interface IDigitalSignatureExportManager : IDisposable
    {
        /// <summary>
        /// Выгружает подписи в структуру, на основе идентификаторов полученных подписей и
        /// файлов документов, где эти подписи находятся
        /// </summary>
        /// <param name="signatureRecordIDs">Идентификаторы записей конверта, где находятся подписи</param>
        /// <returns>Информацию об выгружаемых подписях: имя, идентификатор файла, на основании которого создана цифровая подпись.
        /// Идентификатор, данные подписи, имя файла подписи</returns>
        DigitalSignatureExportInfo ExportSignatures(DS.OID[] signatureRecordIDs);
    }
}
