using DS;

using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using PAL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DB = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject
{
    /// <summary>
    /// Создание проекта НПА на принимающей стороне.
    /// </summary>
    public interface ITransferredCreator
    {
        /// <summary>
        /// Создает проект НПА в полученной папке.
        /// </summary>
        /// <param name="npaNode">Элемент.</param>
        /// <returns>Созданный проект НПА.</returns>
        OID CreateNPA(LegalActApproval npaNode);
    }
}
