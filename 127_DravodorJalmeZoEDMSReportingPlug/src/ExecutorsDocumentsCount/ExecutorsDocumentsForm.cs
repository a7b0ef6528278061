/*
 * Builds the "documents per executor" report from the period, executors, department and document
 * types chosen on the base executors-report form. GenerateReport asks an ExecutorManager for a
 * ReportInfo. An empty or null result shows a message and clears the viewer. Otherwise it hands
 * the executors and a one-element ReportInfo array to BaseExecutorsReportForm.GenerateReport
 * together with the RDLC file-name attribute tag. ExecutorsDocumentsForm2 and
 * ExecutorsDocumentsForm share this logic and differ only in their designer setup.
 * ExecutorsDocumentsFormInfo describes the form and creates ExecutorsDocumentsForm2 instances.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;


using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount;
using Microsoft.Reporting.WinForms;
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsDocumentsCount
{
    /// <summary>
    /// Форма создания отчета "Количество документов по исполнителям"
    /// </summary>
    internal class ExecutorsDocumentsForm2 : BaseExecutorsReportForm
    {
        /// <summary>
        /// ExecutorsDocumentsForm2's InitializeComponent never assigns this container, so it stays
        /// null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Data members

        /// <summary>
        /// Built from the type name of ExecutorsDocumentsForm, so this class and
        /// ExecutorsDocumentsForm return the same string from FormUniqueName.
        /// </summary>
        public static string UniqueName = typeof(ExecutorsDocumentsForm).FullName;

        protected override String FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        #endregion

        public ExecutorsDocumentsForm2()
        {
            InitializeComponent();
        }


        #region Overriden members

        /// <summary>
        /// Инициализация кнопок
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            // The base initialization runs first. The two lookups below then change only Visible,
            // and only on actions the manager finds; a missing action is skipped.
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
        /// Returns null instead of throwing when no action manager is set, and
        /// InitializeActionsButtons checks for that null.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }

        public override DS.OID ReportFolderId
        {
            get
            {
                // The schema object id for this report; ExecutorsDocumentsForm returns the same
                // id.
                return Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount.Object.Id;
            }
        }

        /// <summary>
        /// Сформировать отчет
        /// </summary>
        /// <param name="reportFileNamesTag">Имя атрибута, из которого брать файлы </param>
        /// <param name="reportDatas">Список данных для построения отчета</param>
        public override bool GenerateReport(DS.TPropertyTag reportFileNamesTag, params object[] reportDatas)
        {
            // Stays true on the no-records path and takes base.GenerateReport's result otherwise;
            // only a caught ApplicationException sets it to false.
            bool result = true;
            try
            {
                DS.OID[] checkedDocumentTypes = CheckedDocumentTypes;
                // The using block disposes the cursor object on every exit from the block,
                // including the early return and a thrown exception.
                using (new FUIS.SystemWaitCursor())
                {
                    // Получить информацию по выборке
                    ExecutorManagement.ExecutorManager exMamager = new ExecutorManagement.ExecutorManager(ObjectHolder.Session);
                    //Получим выбранный департамент
                    DS.OID selectedDepartment = GetCurrentDepartmentId();

                    // The period bounds come from the two date pickers and the executors from
                    // SelectedExecutors; 0 and ReportType.Unspecified are passed as fixed values.
                    ExecutorManagement.ReportInfo tasksInfo = exMamager.GetTasksInfo(_DateTimePickerBeginOfPeriod.Value,
                                                                                      _DateTimePickerEndOfPeriod.Value,
                                                                                      SelectedExecutors,
                                                                                      selectedDepartment,
                                                                                      0,
                                                                                      ReportType.Unspecified, //Не имеет значения
                                                                                      checkedDocumentTypes);

                    // A null result and a result with no executors are both treated as empty. The
                    // user gets an information message, the viewer drops any earlier report, and
                    // true is returned, so an empty selection is not reported as a failure.
                    if (tasksInfo == null || tasksInfo.ExecutorsDict.Count == 0)
                    {
                        MessageBox.Show(this,
                                         Resource.NoFindedRecords,
                                         Resources.ExecutorsDocumentsForm_Text,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Asterisk);

                        _ReportViewer.Clear();
                        return true;
                    }

                    // The tag and data handed to the base are built here: the RdlcFileName
                    // attribute tag, the executors collection, and an array holding the single
                    // ReportInfo.
                    result = base.GenerateReport(Category.Attributes.RdlcFileName.Tag,
                                                 new object[] { tasksInfo.Executors, new ExecutorManagement.ReportInfo[] { tasksInfo } });
                }
            }
            catch (ApplicationException exc)
            {
                // Only ApplicationException is handled. It is shown to the user and the method
                // returns false; other exception types propagate to the caller.
                ExceptionForm.ShowException(exc, Resources.ExecutorsDocumentsForm_Text);
                result = false;
            }
            return result;
        }

        public override ReportViewer ReportViewer
        {
            get { return _ReportViewer; }
        }

        /// <summary>
        /// Adds nothing to the base behaviour; every action name goes straight to
        /// BaseExecutorsReportForm.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        protected override void Dispose(bool disposing)
        {
            // The null check matters here because this class's InitializeComponent creates no
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Sets only scaling, name and size; every control the report uses comes from the base
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExecutorsDocumentsForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExecutorsDocumentsForm2";
            this.Size = new System.Drawing.Size(1087, 727);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Same report logic as ExecutorsDocumentsForm2. Its InitializeComponent also creates a
    /// components container and two binding sources, and applies the form's resources.
    /// ExecutorsDocumentsFormInfo creates ExecutorsDocumentsForm2, not this class.
    /// </summary>
    internal class ExecutorsDocumentsForm : BaseExecutorsReportForm
    {
        /// <summary>
        /// Assigned in InitializeComponent, so Dispose also releases the binding sources registered
        /// with it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Data members

        public static string UniqueName = typeof(ExecutorsDocumentsForm).FullName;

        protected override String FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        /// <summary>
        /// Both binding sources are created with the components container as owner, so
        /// components.Dispose disposes them as well.
        /// </summary>
        private System.Windows.Forms.BindingSource ControlInformationBindingSource;
        private System.Windows.Forms.BindingSource ControlReportBindingSource;

        #endregion

        public ExecutorsDocumentsForm()
        {
            InitializeComponent();
        }


        #region Overriden members

        /// <summary>
        /// Инициализация кнопок
        /// </summary>
        protected override void InitializeActionsButtons()
        {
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

        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }

        public override DS.OID ReportFolderId
        {
            get
            {
                return Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount.Object.Id;
            }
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
                    // Получить информацию по выборке
                    ExecutorManagement.ExecutorManager exMamager = new ExecutorManagement.ExecutorManager(ObjectHolder.Session);
                    //Получим выбранный департамент
                    DS.OID selectedDepartment = GetCurrentDepartmentId();

                    ExecutorManagement.ReportInfo tasksInfo = exMamager.GetTasksInfo(_DateTimePickerBeginOfPeriod.Value,
                                                                                      _DateTimePickerEndOfPeriod.Value,
                                                                                      SelectedExecutors,
                                                                                      selectedDepartment,
                                                                                      0,
                                                                                      ReportType.Unspecified, //Не имеет значения
                                                                                      checkedDocumentTypes);

                    // Same empty-result rule as in ExecutorsDocumentsForm2: a message is shown,
                    // the viewer is cleared and true is returned.
                    if (tasksInfo == null || tasksInfo.ExecutorsDict.Count == 0)
                    {
                        MessageBox.Show(this,
                                         Resource.NoFindedRecords,
                                         Resources.ExecutorsDocumentsForm_Text,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Asterisk);

                        _ReportViewer.Clear();
                        return true;
                    }

                    result = base.GenerateReport(Category.Attributes.RdlcFileName.Tag,
                                                 new object[] { tasksInfo.Executors, new ExecutorManagement.ReportInfo[] { tasksInfo } });
                }
            }
            catch (ApplicationException exc)
            {
                ExceptionForm.ShowException(exc, Resources.ExecutorsDocumentsForm_Text);
                result = false;
            }
            return result;
        }

        public override ReportViewer ReportViewer
        {
            get { return _ReportViewer; }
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
        /// BeginInit/EndInit bracket the binding-source setup. ApplyResources(this, "$this") loads
        /// the form's designer properties from its resource file for the current UI culture.
        /// </summary>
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
        #endregion
    }
    /// <summary>
    /// Describes the report form through IFormInfo and IFormInfoOnlineHelp. Both CreateInstance and
    /// UniqueName refer to ExecutorsDocumentsForm2, and Name and Description return the same
    /// resource text.
    /// </summary>
    public class ExecutorsDocumentsFormInfo : IFormInfo,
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
            return new ExecutorsDocumentsForm2();
        }

        /// <summary>
        /// Returns null rather than a copy of this descriptor.
        /// </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return typeof(ExecutorsDocumentsForm2).FullName; }
        }

        public string Name
        {
            get
            {
                return Resources.ExecutorsDocumentsForm_Text;
            }
        }

        public string Description
        {
            get
            {
                return Resources.ExecutorsDocumentsForm_Text;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                // Exactly one category: the ExecutorsDocumentsCount schema category name.
                return new string[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount.Category.Name };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Constant identifier returned as the online-help value.
        /// </summary>
        public string URL
        {
            get { return "000000049DDFE174FFBC4745AEA2AE4891E67B46"; }
        }

        #endregion

        #region ICommandsInfo Members

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // A new list and array are built on each call, so every caller gets its own array
                // holding only the base report actions.
                var infos = new System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                infos.AddRange(BaseExecutorsReportFormActions.ActionInfos);

                return infos.ToArray();
            }
        }

        #endregion
    }
}
