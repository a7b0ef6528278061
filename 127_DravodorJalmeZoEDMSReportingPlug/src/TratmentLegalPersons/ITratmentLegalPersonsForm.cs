/*
 * Contract for a form that supplies report parameters: report type, selected executors, and period
 * start and end. GenerateDocumentFields builds a dictionary sorted by ExecutorDescription that
 * maps each executor to its ExecutorData, and passes control descriptions back through the out
 * docFields array.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentLegalPersons
{
    internal interface ITratmentLegalPersonsForm
    {
        SortedDictionary<ExecutorDescription, ExecutorData> GenerateDocumentFields(ReportType mode, OID[] selectedActors, out ControlInformation[] docFields);
        ReportType TypeOfReport { get; }
        OID[] SelectedExecutors { get; }
        DateTime DateBeginOfPeriod { get; }
        DateTime DateEndOfPeriod { get; }
    }
}
