/*
 * Builds a report that counts tasks and documents for the selected executors over a date period.
 * GenerateReport reads the checked document types and creates an ExecutorManager from the holder's
 * session. It then asks for task info between the two date pickers, for the selected executors and
 * the current department. If the result is empty, a message is shown. Otherwise the executors and
 * a one-element ReportInfo array go to the base GenerateReport, which also receives this report's
 * RDLC file-name tag. Any exception is shown in the error window and makes the method return
 * false.
 */
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount.Category;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Layout;
using JalmeZoApplicationServer;
using DS = Dravodor.JalmeZo.ObjectModel.MetaData;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using System;
using Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement;
using Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement.Ordering;
using Dravodor.JalmeZo.EDMS.Reporting;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;

namespace Dravodor.JalmeZo.EDMS.Reporting.ExecutorsDocumentsCount
{
    /// <summary>
    /// Форма для вывода количества задач и документов у выбранных пользователей за период.
    /// </summary>
    public class ExecutorsDocumentsForm : BaseExecutorsReportForm
    {
        /// <summary>
        /// Уникальное строковое имя. В классе для удобства создания новых экземпляров в коллекциях и т.д.
        /// </summary>
        public static string UniqueName = typeof(ExecutorsDocumentsForm).FullName;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource ControlInformationBindingSource;
        private System.Windows.Forms.BindingSource ControlReportBindingSource;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ExecutorsDocumentsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Папка отчёта.
        /// </summary>
        public override DS.OID ReportFolderId
        {
            // Takes the folder id from the schema object of this report.
            get { return Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount.Object.Id; }
        }

        /// <summary>
        /// Получает уникальное имя формы.
        /// </summary>
        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        #region Метод генерации отчета

        /// <summary>
        /// Генерация отчета по временному интервалу, выполниелям и группам документов.
        /// </summary>
        public override bool GenerateReport(DS.TPropertyTag reportFileNamesTag, params object[] reportDatas)
        {
            bool result = true;

            try
            {
                // Read once before the wait cursor appears and passed to the query as the
                // document-type filter.
                var checkedDocumentTypes = CheckedDocumentTypes;

                // The using block restores the cursor on every exit, including the early return
                // and any exception.
                using (SystemWaitCursor w = new SystemWaitCursor())
                {
                    // ObjectHolder must also be an ISessionHolder. If it is not, the cast throws
                    // and the catch below reports the error.
                    var executorManager = new ExecutorManager(((ObjectModel.Data.ISessionHolder)ObjectHolder).Session);
                    var reportInfo = executorManager.GetTasksInfo(_DateTimePickerBeginOfPeriod.Value, _DateTimePickerEndOfPeriod.Value, SelectedExecutors, GetCurrentDepartmentId(), 0, ReportType.Unspecified, checkedDocumentTypes);
                    // A null result and a result with no executors are handled alike.
                    if (reportInfo == null || reportInfo.ExecutorsDict.Count == 0)
                    {
                        MessageBox.Show(Resource.NoFieldsFound_Msg, Resources.ExecutorsDocumentsForm_Text);
                        // Returns true, so the caller sees success even though only a message was
                        // shown and no report was built.
                        return true;
                    }
                    // The base call decides the final result, and the collected info is wrapped in
                    // a single-element array.
                    result = base.GenerateReport(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount.Category.Attributes.RdlcFileName.Tag, reportInfo.Executors, new ReportInfo[] { reportInfo });
                }
            }
            catch (Exception e)
            {
                ExceptionForm.ShowException(e, Resources.ExecutorsDocumentsForm_Text);
                // Failure is shown to the user here and then returned as false instead of being
                // rethrown.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Просмоторщик отчета.
        /// </summary>
        public override Microsoft.Reporting.WinForms.ReportViewer ReportViewer
        {
            get { return _ReportViewer; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExecutorsDocumentsForm));
            this.ControlInformationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ControlReportBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ControlInformationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ControlReportBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ExecutorsDocumentsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExecutorsDocumentsForm";
            ((System.ComponentModel.ISupportInitialize)(this.ControlInformationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ControlReportBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
