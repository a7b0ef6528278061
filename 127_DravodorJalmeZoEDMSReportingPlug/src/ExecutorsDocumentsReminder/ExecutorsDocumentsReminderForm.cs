/*
 * Builds the reminder or overdue-tasks report for executors on top of BaseExecutorsReportForm.
 * GenerateReport loads a ReportInfo for the chosen period, executors, department, reminder term,
 * report type and document types. It stores that ReportInfo in _ReportInfo, sets its title and
 * passes it to the base class for rendering. LocalReport_SubreportProcessing later reads
 * _ReportInfo to fill each executor's "TasksReport" subreport, so GenerateReport must run before
 * the viewer processes subreports. The subreport handler is exposed through
 * SubreportProcessingEventHandler and detached in Shutdown or when a subreport fails.
 */
using System;
using String = System.String;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using OID = DS.OID;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;
using Microsoft.Reporting.WinForms;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsDocumentsReminder
{
    /// <summary>
    /// Отчет-напоминание о задачах исполнителей.
    /// </summary>
    internal class ExecutorsDocumentsReminderForm : BaseExecutorsReportForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the result of the last GenerateReport call; the subreport handler takes each
        /// executor's task list from its ExecutorsDict.
        /// </summary>
        private ExecutorManagement.ReportInfo _ReportInfo = new ExecutorManagement.ReportInfo();

        /// <summary>
        /// The same full type name is returned by FormUniqueName and by
        /// ExecutorsDocumentsReminderFormInfo.UniqueName.
        /// </summary>
        public static string UniqueName = typeof(ExecutorsDocumentsReminderForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ExecutorsDocumentsReminderForm()
            : base()
        {
            InitializeComponent();
            Reminder = true;
            // Minimum width or height of the first split panel, in pixels, depending on the
            // splitter orientation.
            _SplitContainer2.Panel1MinSize = 135;
        }

        protected override void InitializeActionsButtons()
        {
            // The base call runs first so the actions exist before they are looked up and made
            // visible.
            base.InitializeActionsButtons();

            IAction docAction = FindActionByName(ActionSelectDocTypesName);

            if (docAction != null)
            {
                docAction.Visible = true;
            }


            IAction usersAction = FindActionByName(ActionSelectEmployeesName);

            if (usersAction != null)
            {
                usersAction.Visible = true;
            }
        }

        /// <summary>
        /// Returns null while the action manager is not created, so the callers simply leave that
        /// action alone.
        /// </summary>
        private IAction FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }     

        public override bool GenerateReport(TPropertyTag reportFileNamesTag, params object[] reportDatas)
        {
            bool result = true;
            try
            {
                OID[] docTypes = this.CheckedDocumentTypes;

                // The wait cursor stays on while data is loaded and the report is rendered, and it
                // is restored on dispose even if an exception leaves the block.
                using (new SystemWaitCursor())
                {
                    ExecutorManager mgr = new ExecutorManager(((ObjectModel.Data.ISessionHolder)ObjectHolder).Session);
                    _ReportInfo = mgr.GetTasksInfo(_DateTimePickerBeginOfPeriod.Value, _DateTimePickerEndOfPeriod.Value,
                                                       SelectedExecutors, GetCurrentDepartmentId(), ReminderTerm,
                                                       ReportType, docTypes);

                    // A null or empty result shows a message, clears the viewer and returns true,
                    // so finding no tasks does not count as a failure.
                    if(_ReportInfo == null  ||  _ReportInfo.ExecutorsDict.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(this, Resource.NoFindedRecords, Resource.ExecutorsDocumentsReminderForm_Name,
                                                             System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        _ReportViewer.Clear();
                        return true;
                    }

                    string title = String.Empty;
                    
                    // A reminder title takes ReminderTerm as its format argument; any other type
                    // takes the current time and the period bounds.
                    if(ReportType == Reporting.Plugin.ReportType.Reminder)
                    {
                        title = String.Format(Resources.ReportTitleReminder, ReminderTerm);
                    }
                    else
                    {
                        title = String.Format(Resources.ReportTitleOverdue, DateTime.Now, _DateTimePickerBeginOfPeriod.Value, _DateTimePickerEndOfPeriod.Value);
                    }
                        
                    _ReportInfo.ReportTitle = title;

                    // The single ReportInfo is wrapped in an array as the main data source, and
                    // its executor list is passed along for the subreports.
                    base.GenerateReport(ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountReminder.Category.Attributes.ReportsFileNameList.Tag, new ExecutorManagement.ReportInfo[] { _ReportInfo }, _ReportInfo.Executors);
                }
            }
            catch (ApplicationException exception)
            {
                ExceptionForm.ShowException(exception, DisplayName);
                result = false;
            }
            return result;
        }

        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            try
            {
                ReportParameterInfo subreportNameParameter = BaseReportingControl.FindReportParameter("Common_SubreportName", e.Parameters);
                // Without the subreport name parameter, no data source is added for this request.
                if (subreportNameParameter == null)
                {
                    return;
                }

                ReportDataSource dataSource = new ReportDataSource();

                // Only "TasksReport" gets a named and filled data source; any other subreport name
                // gets the unnamed empty one added below.
                if (subreportNameParameter.Values[0] == "TasksReport")
                {
                    ReportParameterInfo executorNameParameter = BaseReportingControl.FindReportParameter("TasksReport_ExecutorName", e.Parameters);
                    if (executorNameParameter == null)
                    {
                        throw new ApplicationException("TasksReport_ExecutorName parameter not found in report '" + subreportNameParameter.Values[0] + "'");
                    }

                    ReportParameterInfo executorIdParameter = BaseReportingControl.FindReportParameter("TasksReport_ExecutorId", e.Parameters);
                    if (executorIdParameter == null)
                    {
                        throw new ApplicationException("TasksReport_ExecutorId parameter not found in report '" + subreportNameParameter.Values[0] + "'");
                    }

                    dataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_Plugin_ExecutorManagement_TaskInfo";
                    string executorName = executorNameParameter.Values[0];
                    // The key built from the id and name must equal a key in ExecutorsDict. If it
                    // does not, the indexer throws, and the catch block below handles that.
                    ExecutorDescription executor = new ExecutorDescription( Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(executorIdParameter.Values[0]), executorName);

                    // Reminder uses the tasks still being performed, Expired uses the overdue
                    // ones, and any other type leaves Value unset.
                    switch (ReportType)
                    {
                        case ReportType.Reminder:
                            dataSource.Value = _ReportInfo.ExecutorsDict[executor].OnPerfomanceTasks;
                            break;
                        case ReportType.Expired:
                            dataSource.Value = _ReportInfo.ExecutorsDict[executor].OverdueTasks;
                            break;
                    }
                
                }
                e.DataSources.Add(dataSource);
            }
            catch (Exception exception)
            {
                // After any failure the handler detaches itself, so later subreport requests no
                // longer reach it, and the viewer is reset.
                ExceptionForm.ShowException(exception, "");
                _ReportViewer.LocalReport.SubreportProcessing -= LocalReport_SubreportProcessing;
                _ReportViewer.Reset();
            }
        }

        public override Microsoft.Reporting.WinForms.ReportViewer ReportViewer
        {
            get
            {
                return _ReportViewer;
            }
        }

        public override SubreportProcessingEventHandler SubreportProcessingEventHandler
        {
            get 
            { 
                // Each get creates a new delegate; removing it with -= still works because
                // delegates compare by target and method.
                return new SubreportProcessingEventHandler(this.LocalReport_SubreportProcessing);
            }
        }

        /// <summary>
        /// Возвращает идентификатор папки с отчетами.
        /// </summary>
        public override OID ReportFolderId
        {
            get { return ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountReminder.Object.Id; }
        }

        public override void Shutdown()
        {
            // When the form is not activated, only the base Shutdown runs and the method returns.
            if (!Activated)
            {
                base.Shutdown();
                return;
            }
            // When activated, the handler is detached from the local report before the base
            // shutdown.
            if (_ReportViewer != null)
            {
                _ReportViewer.LocalReport.SubreportProcessing -= LocalReport_SubreportProcessing;
            }
            base.Shutdown();
        }

        /// <summary>
        /// Вызывается в ответ на действия с копками команд.
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия.</param>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ExecutorsDocumentsReminder";
        }
    }
}
