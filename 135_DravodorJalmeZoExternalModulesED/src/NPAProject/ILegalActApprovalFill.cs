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
    /// Выполняет заполнение документа Проект НПА из поля Expansion.
    /// </summary>
    public interface ILegalActApprovalFill
    {
        /// <summary>
        /// Заполняет документ проект НПА из NSI_Expansion.
        /// </summary>
        /// <param name="exp">Заполняемый элемент.</param>
        void FillLegalActApproval(Expansion exp);
    }
}
