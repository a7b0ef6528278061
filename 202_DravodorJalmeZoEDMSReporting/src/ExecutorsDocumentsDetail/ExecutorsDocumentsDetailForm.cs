/*
 * Builds a detailed report of document execution by executors for the chosen period, department,
 * executors and document types, shown in a ReportViewer. GenerateReport asks ExecutorManager for
 * task data, keeps the result in the _ReportInfo field and hands the executors plus a one-element
 * ReportInfo array to the base form's report generation. While the viewer renders,
 * LocalReport_SubreportProcessing runs once per subreport and reads that same _ReportInfo to
 * supply each data source, so a report must be generated before subreports can be filled. Shutdown
 * detaches the subreport handler again when the form was activated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Interfaces;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Controls;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountDetail;
using Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement;
using Dravodor.JalmeZo.ApplicationServer.Interfaces;
using Microsoft.Reporting.WinForms;
using Dravodor.JalmeZo.ApplicationServer.Schema.Security.EmployeesAndDepartments.Employee.Attributes;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Schema.Common;
using Dravodor.JalmeZo.ApplicationServer.Schema.Security.EmployeesAndDepartments.Employee;
using Dravodor.JalmeZo.ApplicationServer.Schema.Security.EmployeesAndDepartments.OperationalUnit;
using Dravodor.JalmeZo.ApplicationServer.Schema.Security.EmployeesAndDepartments.OperationalUnit.Attributes;

namespace Dravodor.JalmeZo.EDMS.Reporting.ExecutorsDocumentsDetail
{
    /// <summary>
    /// Форма вывода, предназначеннной для построения отчетов
    /// </summary>
    public partial class ExecutorsDocumentsDetailForm : BaseExecutorsReportForm
    {
        /// <summary>
        /// Идентификатор формы в системе FUIS
        /// </summary>
        public static string UniqueName = typeof(ExecutorsDocumentsDetailForm).FullName;

        #region [ Constructors ]
        /// <summary>
        /// Конструктор
        /// </summary>
        public ExecutorsDocumentsDetailForm()
            : base()
        {
            // Creates the two binding sources and wraps the inherited split containers and group
            // boxes in BeginInit/SuspendLayout and EndInit/ResumeLayout pairs, so those controls
            // must already exist once base construction finishes.
            InitializeComponent();
        }
        #endregion

        #region [ Properties ]
        /// <summary>
        /// Получить уникальное имя формы
        /// </summary>
        protected override string FormUniqueName
        {
            // Returns the static field, so the form's FUIS identifier is the full type name of
            // this class.
            get { return UniqueName; }
        }

        public override DS.OID ReportFolderId
        {
            // The report folder is the Id of the ExecutorsDocumentsCountDetail schema object, not
            // something derived from this form's own state.
            get { return Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountDetail.Object.Id; }
        }

        public override ReportViewer ReportViewer
        {
            get { return _ReportViewer; }
        }

        public override SubreportProcessingEventHandler SubreportProcessingEventHandler
        {
            // Each read creates a new delegate, but removing it later with -= still works because
            // delegates compare equal by target and method.
            get { return new SubreportProcessingEventHandler(this.LocalReport_SubreportProcessing); }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Генерирует типовой отчет
        /// </summary>
        /// <param name="reportFileNamesTag">Тег по которому из карточки категории копирует файлы</param>
        /// <param name="reportDatas">Любые необходимые данные</param>
        /// <returns></returns>
        public override bool GenerateReport(DS.TPropertyTag reportFileNamesTag, params object[] reportDatas)
        {
            // Stays true unless base generation returns false or an ApplicationException is
            // caught.
            bool result = true;
            try
            {
                DS.OID[] fDocumentType = CheckedDocumentTypes;
                using (new SystemWaitCursor())
                {
                    // The session comes from casting ObjectHolder to ISessionHolder; a failed cast
                    // is not an ApplicationException and is not caught below.
                    ExecutorManager executorManager = new ExecutorManager(((ISessionHolder)ObjectHolder).Session);
                    DS.OID rootDepartmentId = GetCurrentDepartmentId();
                    // Without a department of the current employee no query runs; the user gets a
                    // warning and the method reports failure.
                    if (OID.IsEmptyOrUnspecified(rootDepartmentId))
                    {
                        MessageBox.Show(Resources.CurrentEmployeeIsNotInOneDepartment, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    // The result replaces the form-level _ReportInfo, which every later subreport
                    // callback reads, so the period pickers, selected executors and checked
                    // document types are captured at this moment.
                    _ReportInfo = executorManager.GetTasksInfo(_DateTimePickerBeginOfPeriod.Value, _DateTimePickerEndOfPeriod.Value, SelectedExecutors, rootDepartmentId, 0, ReportType.Unspecified, fDocumentType);

                    //Проверим что есть хотя бы одна запись в отчете.
                    if (_ReportInfo == null || _ReportInfo.ExecutorsDict.Count == 0)
                    {
                        // An empty or null result shows a message and returns true without calling
                        // the base generation; _ReportInfo still holds that empty or null value
                        // afterwards.
                        MessageBox.Show(Dravodor.JalmeZo.EDMS.Reporting.Resource.NoFieldsFound_Msg, Resources.ExecutorsDocumentsDetail_Text);
                        return true;
                    }

                    // The data array carries two items: the executor collection and a
                    // single-element ReportInfo array wrapping the same object that the subreport
                    // handler uses.
                    result = base.GenerateReport(Category.Attributes.ReportsFileNameList.Tag, new object[] { _ReportInfo.Executors, new ReportInfo[] { _ReportInfo } });
                }
            }
            catch (System.ApplicationException ex)
            {
                // Only ApplicationException is shown and turned into false; other exceptions leave
                // the method.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, DisplayName);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Chooses the data for a subreport by its Common_SubreportName parameter and fills it from
        /// _ReportInfo.
        /// </summary>
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            try
            {
                //Найдем вызванный подотчет.
                ReportParameterInfo reportName = BaseReportingControl.FindReportParameter("Common_SubreportName", e.Parameters);
                // A subreport without that parameter gets no data source at all.
                if (reportName == null)
                    return;

                ReportDataSource reportDataSource = new ReportDataSource();
                // Names are compared by ordinal string equality; a name matching none of the three
                // branches still reaches the final Add with a data source whose Name and Value
                // were never set.
                if (reportName.Values[0] == "TotalReport")
                {
                    //Общий итоговый отчет: 1. Итоги исполнения документов и 2. Таблица с исп.-ми и кол-ом их документов.
                    reportDataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_ExecutorManagement_ReportInfo";
                    // The data source needs a collection, so the single ReportInfo is wrapped in
                    // an array.
                    reportDataSource.Value = new ReportInfo[] { _ReportInfo };
                }
                else if (reportName.Values[0] == "TasksMainReport")
                {
                    //Отчет статуса исполнения документов по исполнителю. Отчет содержит картинку и указатель на перечень документов.
                    ReportParameterInfo executorNameParam = BaseReportingControl.FindReportParameter("TasksMainReport_ExecutorName", e.Parameters);
                    // A missing parameter throws; the catch at the end shows it and stops further
                    // subreport processing.
                    if (executorNameParam == null)
                        throw new System.ApplicationException("TasksMainReport_ExecutorName parameter not found in report '" + reportName.Values[0] + "'");
                    ReportParameterInfo executorIdParam = BaseReportingControl.FindReportParameter("TasksMainReport_ExecutorId", e.Parameters);
                    if (executorIdParam == null)
                        throw new System.ApplicationException("TasksMainReport_ExecutorId parameter not found in report '" + reportName.Values[0] + "'");

                    string executorName = executorNameParam.Values[0];
                    DS.OID executorId = OID.FromString(executorIdParam.Values[0]);

                    // The dictionary lookups below use ExecutorDescription equality, so id and
                    // name must match the key stored by GetTasksInfo; an absent key throws
                    // KeyNotFoundException, which is handled by the same catch.
                    ExecutorDescription executor = new ExecutorDescription(executorId, executorName);
                    // One row per status that has tasks, in fixed order Executed, OnPerfomance,
                    // Overdue; for example 3 executed, 0 in progress and 1 overdue give two rows,
                    // Executed then Overdue.
                    List<ExecutionStatus> executionStatuses = new List<ExecutionStatus>();
                    //Добавим картинки только если есть записи по отчету.
                    if (_ReportInfo.ExecutorsDict[executor].ExecutedTasks.Count > 0)
                        executionStatuses.Add(new ExecutionStatus(Resource.ExecutedTasks_Text));
                    if (_ReportInfo.ExecutorsDict[executor].OnPerfomanceTasks.Count > 0)
                        executionStatuses.Add(new ExecutionStatus(Resource.OnPerfomanceTasks_Text));
                    if (_ReportInfo.ExecutorsDict[executor].OverdueTasks.Count > 0)
                        executionStatuses.Add(new ExecutionStatus(Resource.OverdueTasks_Text));

                    reportDataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_ExecutorManagement_ExecutionStatus";
                    reportDataSource.Value = executionStatuses;
                }
                else if (reportName.Values[0] == "TasksReport")
                {
                    //Отчет по исполнению документов. Документы с каким-то статусом.
                    ReportParameterInfo executorNameParam = BaseReportingControl.FindReportParameter("TasksReport_ExecutorName", e.Parameters);
                    if (executorNameParam == null)
                        throw new System.ApplicationException("TasksReport_ExecutorName parameter not found in report '" + reportName.Values[0] + "'");
                    ReportParameterInfo executorStatusParam = BaseReportingControl.FindReportParameter("TasksReport_ExecutionStatus", e.Parameters);
                    if (executorStatusParam == null)
                        throw new System.ApplicationException("TasksReport_ExecutionStatus parameter not found in report '" + reportName.Values[0] + "'");
                    ReportParameterInfo executorIdParam = BaseReportingControl.FindReportParameter("TasksReport_ExecutorId", e.Parameters);
                    if (executorIdParam == null)
                        throw new System.ApplicationException("TasksReport_ExecutorId parameter not found in report '" + reportName.Values[0] + "'");

                    // Data source name must match the dataset name inside the TasksReport
                    // definition.
                    reportDataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_ExecutorManagement_TaskInfo";
                    List<TaskInfo> lst = null;
                    TaskStatus taskStatus;

                    string executorName = executorNameParam.Values[0];
                    DS.OID executorId = OID.FromString(executorIdParam.Values[0]);

                    ExecutorDescription executor = new ExecutorDescription(executorId, executorName);
                    // The status text is matched against the same resource strings used for the
                    // TasksMainReport rows; any other text throws.
                    if (executorStatusParam.Values[0] == Resource.ExecutedTasks_Text)
                    {
                        taskStatus = Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement.TaskStatus.Executed;
                        lst = _ReportInfo.ExecutorsDict[executor].ExecutedTasks;
                    }
                    else if (executorStatusParam.Values[0] == Resource.OverdueTasks_Text)
                    {
                        taskStatus = Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement.TaskStatus.Overdue;
                        lst = _ReportInfo.ExecutorsDict[executor].OverdueTasks;
                    }
                    else if (executorStatusParam.Values[0] == Resource.OnPerfomanceTasks_Text)
                    {
                        taskStatus = Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement.TaskStatus.OnPerfomance;
                        lst = _ReportInfo.ExecutorsDict[executor].OnPerfomanceTasks;
                    }
                    else
                    {
                        throw new System.ApplicationException("Unknown status of task execution");
                    }

                    //если нет записей, то добавляем пустую, чтобы отчет не падал.
                    if (lst.Count == 0)
                    {
                        TaskInfo empty = new TaskInfo();
                        empty.Status = taskStatus;
                        lst.Add(empty);
                    }

                    reportDataSource.Value = lst;
                }

                // Exactly one data source is added per callback that passes the name check.
                e.DataSources.Add(reportDataSource);
            }
            catch (System.Exception exc)
            {
                // Any failure is shown without a caption, then the handler is detached and the
                // viewer reset so rendering stops instead of repeating the error for every
                // subreport.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, string.Empty);

                // The new delegate equals the subscribed one by target and method, so this removes
                // the existing subscription.
                _ReportViewer.LocalReport.SubreportProcessing -= new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
                _ReportViewer.Reset();
            }
        }


        /// <summary>
        /// Освободить ресурсы
        /// </summary>
        public override void Shutdown()
        {
            // A form that was never activated is shut down here and returns at once.
            if (!Activated)
            {
                base.Shutdown();
                return;
            }

            // The null check guards the detachment when the viewer was never created.
            if (_ReportViewer != null)
            {
                // Detached before base.Shutdown so the viewer holds no reference back to this
                // form's handler.
                _ReportViewer.LocalReport.SubreportProcessing -= new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
            }
            base.Shutdown();
        }
        #endregion

        /// <summary>
        /// Кеш БД.
        /// </summary>
        ReportInfo _ReportInfo = new ReportInfo();

    }
}
