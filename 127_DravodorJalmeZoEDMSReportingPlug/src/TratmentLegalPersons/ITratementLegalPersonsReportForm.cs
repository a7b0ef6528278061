/*
 * Contract for a form that builds its report through a single GenerateReport call. The call takes
 * no arguments and returns nothing, so the implementation gathers its own inputs and presents the
 * result itself.
 */
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.ErrorUI;
using Microsoft.Office.Interop.Word;
using Task=System.Threading.Tasks.Task;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentLegalPersons
{
    internal interface ITratementLegalPersonsReportForm
    {
        void GenerateReport();
    }
}
