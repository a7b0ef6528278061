/*
 * Builds reminder or overdue task reports per executor. GenerateReport asks ExecutorManager for
 * task data from the chosen period, executors, department, reminder term, report type and checked
 * document types. It keeps the result in _ReportInfo, sets a title and passes the data on to the
 * base form for rendering. When the viewer later renders a subreport,
 * LocalReport_SubreportProcessing looks the executor up in that same _ReportInfo, so
 * GenerateReport must have run first. Shutdown removes the subreport handler from the viewer.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountReminder;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.DataSources;
using Microsoft.Reporting.WinForms;
using System.Drawing;
using Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement;
using Dravodor.FUIS;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.ExecutorsDocumentsReminder
{
    public class ExecutorsDocumentsReminderForm : BaseExecutorsReportForm
    {
        public static string UniqueName = typeof(ExecutorsDocumentsReminderForm).FullName;
        /// <summary>
        /// Designer container; Dispose releases it only on explicit disposal, before the base form
        /// disposes.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ExecutorsDocumentsReminder";
        }

        #endregion

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Shared state: each GenerateReport call replaces it, and the subreport handler reads
        /// executor tasks from it.
        /// </summary>
        ReportInfo _ReportInfo = new ReportInfo();

        public ExecutorsDocumentsReminderForm()
        {
            InitializeComponent();
            Reminder = true;
        }

        public override bool GenerateReport(TPropertyTag reportFileNamesTag, params object[] reportDatas)
        {
            var documentTypes = CheckedDocumentTypes;
            // The wait cursor stays up through both the query and the base rendering, and is
            // restored on every return path, including the early empty-result return.
            using (new SystemWaitCursor())
            {
                // ObjectHolder must implement ISessionHolder; otherwise the cast throws before any
                // query runs.
                var manager = new ExecutorManager(((ISessionHolder)ObjectHolder).Session);
                _ReportInfo = 
                    manager.GetTasksInfo(_DateTimePickerBeginOfPeriod.Value, _DateTimePickerEndOfPeriod.Value, SelectedExecutors,
                                         GetCurrentDepartmentId(), ReminderTerm, ReportType, documentTypes);
                // A null result and a result with no executors are treated the same way: a message
                // is shown and nothing is rendered.
                if (_ReportInfo == null || _ReportInfo.ExecutorsDict.Count == 0)
                {
                    MessageBox.Show(Resource.NoFieldsFound_Msg, DisplayName);
                    return true;
                }

                string reportTitle = string.Empty;
                // Reminder titles show only the term, e.g. a term of 3 fills the format's
                // placeholder with 3. Every other type gets the overdue title with the current
                // time and both period bounds.
                if (ReportType == ReportType.Reminder)
                    reportTitle = string.Format(Resources.ReportTitleReminder, ReminderTerm);
                else
                    reportTitle = string.Format(Resources.ReportTitleOverdue, DateTime.Now, _DateTimePickerBeginOfPeriod.Value, _DateTimePickerEndOfPeriod.Value);
                _ReportInfo.ReportTitle = reportTitle;

                // The data is an array holding one ReportInfo wrapped in an array, followed by the
                // executors collection.
                base.GenerateReport(Category.Attributes.ReportsFileNameList.Tag, new object[] { new ReportInfo[] { _ReportInfo }, _ReportInfo.Executors });
                return true;
            }
        }
        
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            try
            {
                // Without the subreport name parameter the handler returns and adds no data source
                // at all.
                var wSubReportName = BaseReportingControl.FindReportParameter("Common_SubreportName", e.Parameters);
                if (wSubReportName == null)
                    return;

                var taskInfoDataSource = new ReportDataSource();
                // For any other subreport name an unnamed, empty ReportDataSource is still added
                // below.
                if (wSubReportName.Values[0] == "TasksReport")
                {
                    // Найти параметр отчета с именем Исполнителя
                    var wExecutorName = BaseReportingControl.FindReportParameter("TasksReport_ExecutorName", e.Parameters);
                    if (wExecutorName == null)
                        throw new ApplicationException("TasksReport_ExecutorName parameter not found in report '" + wSubReportName.Values[0] + "'");

                    // Найти параметр отчета с идентификатором Исполнителя
                    var wExecutorId = BaseReportingControl.FindReportParameter("TasksReport_ExecutorId", e.Parameters);

                    if (wExecutorId == null)
                        throw new ApplicationException("TasksReport_ExecutorId parameter not found in report '" + wSubReportName.Values[0] + "'");

                    // Сформировать источник данных для отчета
                    taskInfoDataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_ExecutorManagement_TaskInfo";
                    var executorName = wExecutorName.Values[0];
                    // The key pairs the parsed OID with the name, so both must match an entry in
                    // ExecutorsDict. A missing key makes the indexer throw, and the catch block
                    // below handles it.
                    var executorId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(wExecutorId.Values[0]);
                    var executorDescription = new ExecutorDescription(executorId, executorName);
                    // For a report type other than Expired or Reminder, Value stays unset.
                    switch(ReportType)
                    {
                        case ReportType.Expired:
                            taskInfoDataSource.Value = _ReportInfo.ExecutorsDict[executorDescription].OverdueTasks;
                            break;
                        case ReportType.Reminder:
                            taskInfoDataSource.Value = _ReportInfo.ExecutorsDict[executorDescription].OnPerfomanceTasks;
                            break;
                    }
                }
                // Добавить источник данных в подотчет
                e.DataSources.Add(taskInfoDataSource);
            }
            catch (Exception ex)
            {
                // After showing the error, the handler unsubscribes itself and resets the viewer,
                // so later subreports are not processed with the failing data.
                ExceptionForm.ShowException(ex, "");
                _ReportViewer.LocalReport.SubreportProcessing -= LocalReport_SubreportProcessing;
                _ReportViewer.Reset();
            }
        }
        public override ReportViewer ReportViewer
        {
            get
            {
                return _ReportViewer;
            }
        }

        /// <summary>
        /// The delegate returned here targets the same instance method that Shutdown removes, so
        /// the removal matches by method and target.
        /// </summary>
        public override SubreportProcessingEventHandler SubreportProcessingEventHandler
        {
            get
            {
                return LocalReport_SubreportProcessing;
            }
        }
        public override DS.OID ReportFolderId
        {
            get
            {
                return Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountReminder.Object.Id;
            }
        }

        public override void Shutdown()
        {
            // When the form was never activated, only the base shutdown runs.
            if (!Activated)
            {
                base.Shutdown();
                return;
            }
            // The viewer may be null even after activation, so the unsubscribe is guarded.
            if (_ReportViewer != null)
                _ReportViewer.LocalReport.SubreportProcessing -= LocalReport_SubreportProcessing;
            base.Shutdown();
        }
    }
}
