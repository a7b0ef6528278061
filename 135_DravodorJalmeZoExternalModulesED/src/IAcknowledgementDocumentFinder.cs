using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Поиск документа по идентификатору подтверждения исходящего письма.
    /// </summary>
    public interface IAcknowledgementDocumentFinder
    {
        /// <summary>
        /// Тег для поиска подтверждения.
        /// </summary>
        TPropertyTag TagMsgID { get; set; }

        /// <summary>
        /// Тег для поиска по имени пользователя.
        /// </summary>
        TPropertyTag AcknowledgementsTag { get; set; }

        /// <summary>
        /// Категория с объектами EDMS.
        /// </summary>
        OID DocumentBaseCategoryID { get; set; }

        /// <summary>
        /// Поиск документа полученного по идентификатору.
        /// </summary>
        /// <param name="msgID">Идентификатор документа.</param>
        /// <param name="ackRecordID">Запись если есть подтверждение, этот документ уже был опознан.</param>
        /// <returns>Идентификатор документа если таковой найден, или же ZERO_OID.</returns>
        OID FindDocument(string msgID, out OID ackRecordID);
    }
}
