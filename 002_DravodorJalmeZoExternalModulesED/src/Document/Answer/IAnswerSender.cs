using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Answer
{
    internal interface IAnswerSender
    {
        /// <summary>
        /// Отправить ответ
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="depInfo">Организация</param>
        /// <param name="docVer">Версия документа дял отправки</param>
        /// <param name="kvtBody">Тело квитанции в base64 формате</param>
        /// <param name="attachmentsName">Имена файлов вложений</param>
        /// <param name="signedAttachments">Подписи к файлам, храняться по одному и тому же индексу</param>
        /// <param name="responseDocVer">Ответный номер версии документа</param>
        string SendAns(IncomingFromEDIDocument document, IDepartmentInfo depInfo, long? docVer, string kvtBody, string signedXmlBody, string imageFileName, 
            string signedImageFileBody, string[] attachmentsName, string[] signedAttachments, out long responseDocVer);


    }
}
