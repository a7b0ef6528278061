using System;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces
{
    /// <summary>
    /// Интерфейс удаленного управления документами вида 'исходящий' элемента 'документы'.
    /// </summary>
    public interface IDocumentManager : IDisposable
    {
        /// <summary>
        /// Refreshes the signing status of outgoing documents for the given object from the
        /// service. The returned flag reports the outcome to the caller. Its exact meaning depends
        /// on the implementation, so check that before relying on true or false.
        /// </summary>
        bool UpdateStatusDocuments(DS.OID id);

        /// <summary>
        /// Отклонение.
        /// </summary>
        void Reject(DS.OID documentOID, string rejectionReason);

        /// <summary>
        /// Добавление к документу печати и подписи.
        /// Статус всех записей отправки документа переходит в состояние "Ожидание подписанного документа".
        /// </summary>
        void AddSignatures(DS.OID documentOID, DS.OID signatureOID, DS.OID stampOID);

        /// <summary>
        /// Отправка документа на основании настроек его получателя (встроенных в документ или внешних).
        /// </summary>
        void Send(DS.OID documentOID);

        /// <summary>
        /// Отправка документа.
        /// </summary>
        void Send(DS.OID documentOID, string edrpou, string email);

        /// <summary>
        /// Заполнение файла и подписей и печати в записи отправки.
        /// Статус записи отправки переходит в состояние "Ожидание подписанного документа".
        /// </summary>
        void AddSignaturesFromRecord(DS.OID recordOID, DS.OID signatureOID, DS.OID stampOID);

        /// <summary>
        /// Отклонение из записи отправки..
        /// </summary>
        void RejectFromRecord(DS.OID recordOID, string rejectionReason);

        /// <summary>
        /// Проверка текущего пользователя на заполнение настроек Вчасно в отделе.
        /// </summary>
        void CheckCurrentUserForSettingsInDepartment();

        /// <summary>
        /// Заполнение файла и подписей и печати в документе.
        /// Статус записи отправки переходит в состояние "Ожидание подписанного документа".
        /// </summary>
        void AddSignaturesFromDocument(DS.OID documentOID, DS.OID signatureOID, DS.OID stampOID);

    } // IDocumentManager

} // Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces
