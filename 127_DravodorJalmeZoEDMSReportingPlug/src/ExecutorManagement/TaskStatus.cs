/*
 * Lists three task states: Executed, OnPerfomance and Overdue. Their values are implicit, 0, 1 and
 * 2 in declaration order, so reordering the members changes their numeric values.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement
{
    public enum TaskStatus
    {
        Executed,
        OnPerfomance,
        Overdue
    }
}
