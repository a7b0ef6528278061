using System;

using DS;

using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Создание подтверждений.
    /// </summary>
    public interface IAcknowledgementManager
    {
        /// <summary>
        /// Создает подтверждение для НПА об успешном приеме оригиналов документов.
        /// </summary>
        /// <param name="document">Текст документа.</param>
        /// <param name="stage">Этап согласования.</param>
        /// <param name="stateRegNumber">Регистрационный номер в системе ЦОИВ.</param>
        /// <param name="stateRegDate">Дата регистрации ЦОИВ.</param>
        /// <returns>Созданное подтверждение.</returns>
        Header PrepareNPAStageClose(NPADocument document, int stage, string stateRegNumber, DateTime stateRegDate);

        /// <summary>
        /// Создает подтверждение для НПА о том что он отозван.
        /// </summary>
        /// <param name="document">НПА.</param>
        /// <param name="revokeMessage">Причина отзыва.</param>
        /// <returns>Созданное подтверждение.</returns>
        Header PrepareNPARevoked(NPADocument document, string revokeMessage);

        /// <summary>
        /// Создает подтверждение типа создан проект НПА.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <returns>Созданное подтверждение.</returns>
        Header PrepareNPACreated(NPADocument document);
        
        /// <summary>
        /// Создает подтвержение типа отвергнут.
        /// </summary>
        /// <param name="messageID">Иденификатор сообщения.</param>
        /// <param name="rejectComment">Текст.</param>
        /// <returns>Созданное подтверждение.</returns>
        Header PrepareRejected(string messageID, string rejectComment);

        /// <summary>
        /// Создает подтверждение типа зарегистрирован.
        /// </summary>
        /// <param name="messageID">Иденификатор сообщения.</param>
        /// <param name="regDate">Дата регистрации.</param>
        /// <param name="regNumber">Номер регистрации на принимающей стороне.</param>
        /// <returns>Созданное подтверждение.</returns>
        Header PrepareRegistered(string messageID, DateTime regDate, string regNumber);

        /// <summary>
        /// Создает подтверждение типа доставлен.
        /// </summary>
        /// <param name="messageID">Идентификатор исходящего отправленного.</param>
        /// <returns>Созданное подтверждение.</returns>
        Header PrepareDelivered(string messageID);

        /// <summary>
        /// Создает подтверждение типа принят.
        /// </summary>
        /// <param name="messageID">Иденификатор сообщения.</param>
        /// <returns>Созданное подтверждение.</returns>
        Header PrepareAccepted(string messageID);
        
        /// <summary>
        /// Создание подтверждения в документе.
        /// </summary>
        /// <param name="msg">Подтверждение.</param>
        void CreateAcknowledgementInDocument(Header msg);

        /// <summary>
        /// Применяет подтверждение к документу об отправке подтверждения документу.
        /// </summary>
        /// <param name="document">Подтверждение отправленное.</param>
        /// <param name="queueRecordID">Идентфикатор записи очереди.</param>
        void ApplyAcknowledgementDocumentSent(Header document, OID queueRecordID);
        
        /// <summary>
        /// Создает запись о создании подтверждения документа.
        /// </summary>
        /// <param name="document">Подтверждение документа.</param>
        /// <param name="documentID">Идентификатор документа.</param>
        /// <returns>Созданная запись в очереди.</returns>
        OID CreateAcknowledgementDocumentSent(Header document, OID documentID);

        /// <summary>
        /// Создает запись о создании подтверждения с ошибкой.
        /// </summary>
        /// <param name="document">Подтверждение документа.</param>
        /// <param name="documentID">Идентификатор документа.</param>
        /// <param name="errorText">Текст ошибки.</param>
        /// <returns>Созданная запись в очереди.</returns>
        OID CreateNotAcknowledgementDocumentSent(Header document, OID documentID, string errorText);

        /// <summary>
        /// Применяет ошибку к записи в очереди.
        /// </summary>
        /// <param name="recordDisplayNameToApply">Наименование записи.</param>
        /// <param name="recordID">Идентификатор записи.</param>
        /// <param name="errorText">Текст ошибки.</param>
        void ApplyErrorAcknowledgement(string recordDisplayNameToApply, OID recordID, string errorText);
    }
}
