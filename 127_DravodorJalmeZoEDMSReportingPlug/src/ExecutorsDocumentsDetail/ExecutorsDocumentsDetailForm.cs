/*
 * Builds the detailed "documents per executor" report, whose main report pulls its data through
 * subreports. GenerateReport collects the filters from the base form, asks an ExecutorManager for
 * a ReportInfo, and keeps it in _ReportInfo before handing the executors and that ReportInfo to
 * the base report generation. While the viewer renders, LocalReport_SubreportProcessing reads the
 * Common_SubreportName parameter and feeds each subreport from _ReportInfo: the whole ReportInfo,
 * one executor's status rows, or that executor's tasks for one status. GenerateReport therefore
 * has to fill _ReportInfo before the handler runs. Shutdown and the handler's error path detach
 * the handler from the viewer.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.FUIS.ErrorUI;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountDetail;
using Microsoft.Reporting.WinForms;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsDocumentsDetail
{
    /// <summary>
    /// Форма создания отчета "Количество документов по исполнителям (Детализация)"
    /// </summary>
    internal class ExecutorsDocumentsDetailForm : BaseExecutorsReportForm
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Both binding sources are created in InitializeComponent with the components container as
        /// owner, so Dispose releases them.
        /// </summary>
        private System.Windows.Forms.BindingSource _ReportInfoBindingSource;
        private System.Windows.Forms.BindingSource _ExecutorInfoBindingSource;

        #region Data memebers

        /// <summary>
        /// Starts as an empty ReportInfo and is replaced by every GenerateReport call. The
        /// subreport handler reads it, so subreports always show the data of the last generated
        /// report.
        /// </summary>
        private ExecutorManagement.ReportInfo _ReportInfo = new ExecutorManagement.ReportInfo();

        #endregion

        public ExecutorsDocumentsDetailForm()
        {
            InitializeComponent();
        }

        #region Overriden members

        /// <summary>
        /// FormUniqueName and ExecutorsDocumentsDetailFormInfo.UniqueName both yield this type's
        /// full name.
        /// </summary>
        public static string UniqueName = typeof(ExecutorsDocumentsDetailForm).FullName;
        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// Инициализация кнопок
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            // The base initialization runs first; only actions the manager finds are made visible,
            // and a missing one is skipped.
            base.InitializeActionsButtons();

            IAction action = _FindActionByName(ActionSelectDocTypesName);
            if (action != null)
            {
                action.Visible = true;
            }
            action = _FindActionByName(ActionSelectEmployeesName);
            if (action != null)
            {
                action.Visible = true;
            }
        }

        /// <summary>
        /// Returns null when no action manager is set, so InitializeActionsButtons can run before
        /// one exists.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Сформировать отчет
        /// </summary>
        /// <param name="reportFileNamesTag">Имя атрибута, из которого брать файлы </param>
        /// <param name="reportDatas">Список данных для построения отчета</param>
        public override bool GenerateReport(DS.TPropertyTag reportFileNamesTag, params object[] reportDatas)
        {
            bool result = true;
            try
            {
                DS.OID[] checkedDocumentTypes = CheckedDocumentTypes;
                using (new FUIS.SystemWaitCursor())
                {
                    ExecutorManagement.ExecutorManager exMamager = new ExecutorManagement.ExecutorManager(ObjectHolder.Session);
                    //Получим выбранный департамент
                    DS.OID selectedDepartment = GetCurrentDepartmentId();

                    // Stored in the field rather than a local because the subreport handler reads
                    // it after base.GenerateReport returns. A null result is stored as null as
                    // well.
                    _ReportInfo = exMamager.GetTasksInfo(_DateTimePickerBeginOfPeriod.Value,
                                                        _DateTimePickerEndOfPeriod.Value,
                                                        SelectedExecutors,
                                                        selectedDepartment,
                                                        0,
                                                        ReportType.Unspecified, //Не имеет значения
                                                        checkedDocumentTypes);


                    // Null or no executors counts as empty: the user gets an information message,
                    // the viewer is cleared and true is returned.
                    if (_ReportInfo == null || _ReportInfo.ExecutorsDict.Count == 0)
                    {
                        MessageBox.Show(this,
                                          Resource.NoFindedRecords,
                                          Resources.ExecutorsDocumentsDetail_Text,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Asterisk);

                        _ReportViewer.Clear();
                        return true;
                    }

                    // Uses the ReportsFileNameList attribute tag. The main report receives the
                    // executors collection and an array holding the single stored ReportInfo.
                    result = base.GenerateReport(Category.Attributes.ReportsFileNameList.Tag,
                                          new object[] { _ReportInfo.Executors, new ReportInfo[] { _ReportInfo } });
                }

            }
            catch (ApplicationException exc)
            {
                // Only ApplicationException is caught here, with DisplayName as the caption; other
                // exceptions propagate.
                ExceptionForm.ShowException(exc, DisplayName);
                result = false;
            }

            return result;
        }

        public override DS.OID ReportFolderId
        {
            get
            {
                return Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountDetail.Object.Id;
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
        /// Returns the handler method to the base form. Shutdown and the error path remove a
        /// delegate for the same method from LocalReport.SubreportProcessing, and delegates for the
        /// same method and target compare equal, so that removal works.
        /// </summary>
        public override SubreportProcessingEventHandler SubreportProcessingEventHandler
        {
            get
            {
                return LocalReport_SubreportProcessing;
            }
        }

        /// <summary>
        /// Called by the viewer for each subreport instance. Each branch fills one ReportDataSource
        /// whose Name must match a data set in the subreport definition. A subreport without
        /// Common_SubreportName gets no data. A name other than the three handled ones still gets a
        /// data source added, with no Name or Value set.
        /// </summary>
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            try
            {
                // FindReportParameter's null result means the parameter is absent; only the first
                // value of each parameter is used.
                Microsoft.Reporting.WinForms.ReportParameterInfo reportName = FindReportParameter("Common_SubreportName", e.Parameters);
                if (reportName == null)
                {
                    return;
                }

                ReportDataSource dataSource = new ReportDataSource();

                if (reportName.Values[0] == "TotalReport")
                {
                    dataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_Plugin_ExecutorManagement_ReportInfo";
                    // The summary subreport gets the same single-element array shape the main
                    // report gets.
                    dataSource.Value = new ReportInfo[] { _ReportInfo };
                }
                else if (reportName.Values[0] == "TasksMainReport")
                {
                    // The status list needs both the executor name and id; a missing one raises an
                    // ApplicationException, which the catch below shows.
                    Microsoft.Reporting.WinForms.ReportParameterInfo executorName = FindReportParameter("TasksMainReport_ExecutorName", e.Parameters);
                    if (executorName == null)
                    {
                        throw new System.ApplicationException("TasksMainReport_ExecutorName parameter not found in report '" + reportName.Values[0] + "'");
                    }

                    Microsoft.Reporting.WinForms.ReportParameterInfo executorID = FindReportParameter("TasksMainReport_ExecutorId", e.Parameters);
                    if (executorID == null)
                    {
                        throw new System.ApplicationException("TasksMainReport_ExecutorId parameter not found in report '" + reportName.Values[0] + "'");
                    }
                    String executorName_ = executorName.Values[0];
                    // The id is converted to an OID for the lookup key and back to its string form
                    // for each row.
                    DS.OID executorID_ = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(executorID.Values[0]);


                    // The lookup key is rebuilt from the id and name parameters, so finding the
                    // entry depends on how ExecutorDescription compares.
                    ExecutorDescription executor = new ExecutorDescription(executorID_, executorName_);
                    // One row per non-empty category, in the order executed, on performance,
                    // overdue. For example, 3 executed, 0 on performance and 2 overdue tasks give
                    // two rows: executed, then overdue.
                    List<ExecutionStatus> executionStatuses = new List<ExecutionStatus>();
                    if (_ReportInfo.ExecutorsDict[executor].ExecutedTasks.Count > 0)
                    {
                        executionStatuses.Add(new ExecutionStatus(Resource.ExecutedTasks_Text, executorName_, DS.OIDExtensions.ToStringRepresentation(executorID_)));
                    }
                    if (_ReportInfo.ExecutorsDict[executor].OnPerfomanceTasks.Count > 0)
                    {
                        executionStatuses.Add(new ExecutionStatus(Resource.OnPerfomanceTasks_Text, executorName_, DS.OIDExtensions.ToStringRepresentation(executorID_)));
                    }
                    if (_ReportInfo.ExecutorsDict[executor].OverdueTasks.Count > 0)
                    {
                        executionStatuses.Add(new ExecutionStatus(Resource.OverdueTasks_Text, executorName_, DS.OIDExtensions.ToStringRepresentation(executorID_)));
                    }

                    dataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_Plugin_ExecutorManagement_ExecutionStatus";
                    dataSource.Value = executionStatuses;
                }
                else if (reportName.Values[0] == "TasksReport")
                {
                    Microsoft.Reporting.WinForms.ReportParameterInfo executorName = FindReportParameter("TasksReport_ExecutorName", e.Parameters);
                    if (executorName == null)
                    {
                        throw new System.ApplicationException("TasksReport_ExecutorName parameter not found in report '" + reportName.Values[0] + "'");
                    }
                    Microsoft.Reporting.WinForms.ReportParameterInfo executionStatus = FindReportParameter("TasksReport_ExecutionStatus", e.Parameters);
                    if (executionStatus == null)
                    {
                        throw new System.ApplicationException("TasksReport_ExecutionStatus parameter not found in report '" + reportName.Values[0] + "'");
                    }
                    Microsoft.Reporting.WinForms.ReportParameterInfo executorID = FindReportParameter("TasksReport_ExecutorId", e.Parameters);
                    if (executorID == null)
                    {
                        throw new System.ApplicationException("TasksReport_ExecutorId parameter not found in report '" + reportName.Values[0] + "'");
                    }
                    // The status text is compared below with the same Resource texts that
                    // TasksMainReport puts into ExecutionStatus rows.
                    dataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_Plugin_ExecutorManagement_TaskInfo";

                    List<TaskInfo> neededTasks = null;
                    TaskStatus status;
                    String executorName_ = executorName.Values[0];
                    ExecutorDescription executor = new ExecutorDescription(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(executorID.Values[0]), executorName_);
                    // Picks the task list and TaskStatus for the requested status text; any other
                    // text raises an ApplicationException, which the catch below handles.
                    if (executionStatus.Values[0] == Resource.ExecutedTasks_Text)
                    {
                        status = TaskStatus.Executed;
                        neededTasks = _ReportInfo.ExecutorsDict[executor].ExecutedTasks;
                    }
                    else if (executionStatus.Values[0] == Resource.OverdueTasks_Text)
                    {
                        status = TaskStatus.Overdue;
                        neededTasks = _ReportInfo.ExecutorsDict[executor].OverdueTasks;
                    }
                    else if (executionStatus.Values[0] == Resource.OnPerfomanceTasks_Text)
                    {
                        status = TaskStatus.OnPerfomance;
                        neededTasks = _ReportInfo.ExecutorsDict[executor].OnPerfomanceTasks;
                    }
                    else
                    {
                        throw new System.ApplicationException("Unknown status of task execution");
                    }

                    // With no tasks, a single TaskInfo with only Status set is added, so the
                    // subreport gets one row carrying the status instead of an empty data set.
                    if (neededTasks.Count == 0)
                    {
                        TaskInfo task = new TaskInfo();
                        task.Status = status;
                        neededTasks.Add(task);
                    }

                    dataSource.Value = neededTasks;
                }

                // Exactly one data source is added per call, whichever branch filled it.
                e.DataSources.Add(dataSource);
            }
            catch (Exception exc)
            {
                // Any exception is shown with an empty caption. The handler is then detached and
                // the viewer reset, so later subreports in this rendering no longer reach this
                // method.
                ExceptionForm.ShowException(exc, "");
                _ReportViewer.LocalReport.SubreportProcessing -= LocalReport_SubreportProcessing;
                _ReportViewer.Reset();
            }
        }

        /// <summary>
        /// When the form was activated, the subreport handler is detached from an existing viewer
        /// before base.Shutdown runs, so the viewer no longer calls back into this form.
        /// </summary>
        public override void Shutdown()
        {
            // While the form is not activated, only base.Shutdown runs and the method returns.
            if (!Activated)
            {
                base.Shutdown();
                return;
            }

            if (_ReportViewer != null)
            {
                _ReportViewer.LocalReport.SubreportProcessing -= LocalReport_SubreportProcessing;
            }
            
            base.Shutdown();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Besides the two binding sources, this brackets layout and initialization of base-form
        /// controls (_ErrorProvider1, _SplitContainer2 and _GroupBox_ReportingPeriod) so that the
        /// scaling and AutoSize settings are applied in one layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ReportInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._ExecutorInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider1)).BeginInit();
            this._SplitContainer2.Panel1.SuspendLayout();
            this._SplitContainer2.Panel2.SuspendLayout();
            this._SplitContainer2.SuspendLayout();
            this._GroupBox_ReportingPeriod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ReportInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ExecutorInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ExecutorsDocumentsDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "ExecutorsDocumentsDetailForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider1)).EndInit();
            this._SplitContainer2.Panel1.ResumeLayout(false);
            this._SplitContainer2.Panel2.ResumeLayout(false);
            this._SplitContainer2.ResumeLayout(false);
            this._GroupBox_ReportingPeriod.ResumeLayout(false);
            this._GroupBox_ReportingPeriod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ReportInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ExecutorInfoBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Describes the detailed report form; it creates ExecutorsDocumentsDetailForm and names it by
    /// that type's full name. Name and Description return the same resource text.
    /// </summary>
    public class ExecutorsDocumentsDetailFormInfo : IFormInfo,
                                       IFormInfoOnlineHelp
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }
         
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }
        
        /// <summary>
        /// A new form instance on every call.
        /// </summary>
        public IForm CreateInstance()
        {
            return new ExecutorsDocumentsDetailForm();
        }

        public IFormInfo Clone()
        {
            // Returns null rather than a copy of this descriptor.
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return typeof(ExecutorsDocumentsDetailForm).FullName; }
        }

        public string Name
        {
            get
            {
                return Resources.ExecutorsDocumentsDetail_Text;
            }
        }

        public string Description
        {
            get
            {
                return Resources.ExecutorsDocumentsDetail_Text;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                // Exactly one category: the ExecutorsDocumentsCountDetail schema category name.
                return new string[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountDetail.Category.Name };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string URL
        {
            // Constant identifier returned as the online-help value.
            get { return "0000000463DE7C81FCDD4460A1E6509CC6CAC44D"; }
        }
        #endregion


        #region ICommandsInfo Members

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // A fresh list and array on each call, holding only the base report actions.
                List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> infos = new List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                infos.AddRange(BaseExecutorsReportFormActions.ActionInfos);

                return infos.ToArray();
            }
        }

        #endregion
    }
}
