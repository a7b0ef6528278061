using DS;

using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.PostProcessing
{
    internal interface IDocumentPostAcceptProcessing
    {
        /// <summary>
        /// Переместить документ в папку после принятия решенияы/
        /// Одобрено или отклонено. Согласно конфигурации организации.
        /// </summary>
        /// <param name="documentID">Документ</param>
        /// <param name="userID">Пользователь</param>
        /// <param name="messaging">Работа с сообщениями</param>
        /// <param name="ansFileName">Имя файла ответа</param>
        /// <param name="kvit">Тип квитанции</param>
        /// <param name="depInfo">Информация о организации</param>
        void MoveDocumentAfterDecision(OID documentID, OID userID, IManager messaging, string ansFileName, KvtTypes kvit, IDepartmentInfo depInfo);
    }
}
