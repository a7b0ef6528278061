using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Record
{
    internal interface IRecordCreator
    {
        /// <summary>
        /// Создать запись об отправке
        /// </summary>
        /// <param name="obj">Экземпляр объекта</param>
        /// <param name="documentID">ИД документа</param>
        /// <param name="userID">ИД пользователя</param>
        /// <param name="orgName">Название организации получателя</param>
        /// <param name="orgCode">Код получателя</param>
        /// <param name="fileIDForPDFBody">Файл, который будет подписан при отправке ФХС</param>
        /// <returns></returns>
        OID CreateSentRecord(IObjectDataManager obj, OID documentID, OID userID, string orgName, string orgCode, OID fileIDForPDFBody, bool multiSideMode, int multiSideOrder, OID multiSideMainQueueRecord);

        /// <summary>
        /// Создать запись об отправке подписанной, при использовании серверной подписи
        /// </summary>
        /// <param name="obj">Экземпляр объекта</param>
        /// <param name="documentID">ИД документа</param>
        /// <param name="userID">ИД пользователя</param>
        /// <param name="orgName">Название организации получателя</param>
        /// <param name="orgCode">Код получателя</param>
        /// <returns></returns>
        OID CreateSentRecord(IObjectDataManager obj, OID documentID, OID userID,
            string orgName, string orgCode, bool multiSideMode, int multiSideOrder, OID multiSideMainQueueRecord,
            string pdfP7SFile, string xmlP7SFile, string pdfFileName, FileSinglePackSign[] additionalFiles);
    }
}
