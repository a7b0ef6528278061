using DS;

using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using PAL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject
{
    /// <summary>
    /// Обработка ответа от письма об одобрении методом эл. почты.
    /// </summary>
    public interface ILegalActIncomingApprovalProcessing
    {
        /// <summary>
        /// Обрабатывает входящий отчет об одобрении НПА, внутренний.
        /// </summary>
        /// <param name="npaDocumentID">Документ-проект.</param>
        /// <param name="incomingApprovalReportDocumentID">Входящий документ-подтверждение.</param>
        void ProcessIncomingReport(OID npaDocumentID, OID incomingApprovalReportDocumentID);

        /// <summary>
        /// Выполняект поиск введенных НПА в системе ссылку на который получили в письме.
        /// </summary>
        /// <param name="npaGuid">Строка Идентификатора НПА.</param>
        /// <returns>Найденный документ-проект.</returns>
        OID FindNPA(string npaGuid);
    }
}
