using System;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Mailing
{
    /// <summary>
    /// Менеджер рассылки подписанных файлов
    /// </summary>
    public interface IMailingManagement : IDisposable
    {
        /// <summary>
        /// Отослать сообщение с подписанными файлами
        /// </summary>
        /// <param name="documentOID">Документ с подписанными файлами</param>
        /// <returns>идентификатор созданного сообщения</returns>
        DS.OID CreateNewMessageWithSignedFiles(DS.OID documentOID);
    }
}
