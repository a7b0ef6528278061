using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Context;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;
using Dravodor.FUIS.SumTotalGrid.Filtering;
using Dravodor.FUIS.SumTotalGrid.Formatters;
using Dravodor.FUIS.SumTotalGrid.Printing;
using Dravodor.FUIS.SumTotalGrid.Styles;
using Dravodor.FUIS.SumTotalGrid.Table;
using EC = Dravodor.FUIS.SumTotalGrid.Extensions.Creators;
using TableContext = Dravodor.FUIS.SumTotalGrid.Extensions.Context;
using Dravodor.Fuis.ViewModel.Enums;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Search;
using ExecutorExtras = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Extras.ExecutorManagement;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.Query;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.API;
using Dravodor.FUIS.SumTotalGrid.Extensions.Creators;
using Dravodor.FUIS.SumTotalGrid.Extensions.Context;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessProcesses.Schema;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement
{
    /// <summary>
    /// Status of a task in the executor management report: executed, in progress or overdue.
    /// </summary>
    public enum TaskStatus
    {
        Executed,
        OnPerfomance,
        Overdue
    }
}
