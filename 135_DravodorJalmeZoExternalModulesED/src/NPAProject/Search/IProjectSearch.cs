using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject.Search
{
    /// <summary>
    /// Выполняет поиск и работу с проектом НПА.
    /// </summary>
    public interface IProjectSearch
    {
        /// <summary>
        /// Выполняет поиск проекта НПА для указанного исходящего документа.
        /// </summary>
        /// <param name="outgoingLetterID">Письмо об отправке.</param>
        /// <returns>Проект НПА.</returns>
        OID FindNPAProjectForOutgoing(OID outgoingLetterID);
    }
}
