using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject.Load
{
    /// <summary>
    /// Загрузка входящего документ из XML.
    /// </summary>
    public interface ILoader
    {
        /// <summary>
        /// Загрузка НПА документа.
        /// </summary>
        /// <param name="npaDocumentID">Идентификатор документа.</param>
        /// <returns>Структура данных.</returns>
        NPADocument LoadNPA(OID npaDocumentID);
    }
}
