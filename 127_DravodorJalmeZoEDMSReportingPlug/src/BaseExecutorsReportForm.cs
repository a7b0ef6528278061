/*
 * Hosts a reporting panel where the user picks document types and employees through two dialogs,
 * sets a reporting period and, for reminder reports, a reminder term, then asks the base control
 * to generate the report. The toolbar and menu actions declared by BaseExecutorsReportFormActions
 * reach ActionPerform by their unique names, which sends each one to a selection helper or to
 * report generation. ActivateRoutine must run before the selection properties are read, because it
 * creates the ReportSourceDocTypes and ReportSourceEmployees objects that hold the choices and
 * fills the report-type list. Shutdown drops both helpers.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.FUIS;

using DravodorSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    partial class BaseExecutorsReportForm : BaseReportingControl
    {
        private DS.TPropertyTag ObjectOID = PropertyTag.FromUInt32(4027387648u);

        /// <summary>
        /// These three strings are the unique action names. BaseExecutorsReportFormActions
        /// registers them, and ActionPerform and InitializeActionsButtons match them by exact
        /// comparison, so all three places must agree.
        /// </summary>
        public static string ActionGenerateReportName = @"BaseExecutorsReportForm._ActionGenerateReport_ParamsForm";
        public static string ActionSelectDocTypesName = "BaseExecutorsReportForm._ActionSelectDocTypes_ParamsForm";
        public static string ActionSelectEmployeesName = "BaseExecutorsReportForm._ActionSelectEmployees_ParamsForm";

        /// <summary>
        /// Created in ActivateRoutine and set to null in Shutdown. The selection properties below
        /// dereference them, so those properties must only be read between those two calls.
        /// </summary>
        protected ReportSourceDocTypes _SourceDocTypes;
        protected ReportSourceEmployees _SourceEmployees;
        /// <summary>
        /// Backing field for Reminder. When it is false, _UpdateControls hides the report-type and
        /// reminder-term controls.
        /// </summary>
        private bool _Reminder;

        /// <summary>
        /// Entry of the report-type combo box that pairs a display caption with the ReportType it
        /// selects. ToString returns Name, so the combo box shows the caption.
        /// </summary>
        public class ComboBoxItem
        {
            public ComboBoxItem(string name, ReportType reportType)
            {
                Name = name;
                ReportType = reportType;
            }

            public string Name { get; set; }

            public ReportType ReportType { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Cached department id, filled by the first successful lookup in GetCurrentDepartmentId.
        /// While it stays unspecified, each call retries the lookup.
        /// </summary>
        private DS.OID _DepartmentId = OID.Unspecified;

        /// <summary>
        /// Setting Reminder here already runs _UpdateControls, so InitializeComponent must come
        /// first. The combo handler is attached before ActivateRoutine adds the items, so the
        /// initial selection made there also updates ReportType.
        /// </summary>
        public BaseExecutorsReportForm()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);

            this.Reminder = false;
            _ComboBox_ReportType.SelectedIndexChanged += new EventHandler(_ComboBox_ReportType_SelectedIndexChanged);
        }

        /// <summary>
        /// Hides the document-type and employee selection actions before the base setup runs. A
        /// missing action, or a missing action manager, is skipped without error.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            IAction aAction = this._FindActionByName(ActionSelectDocTypesName);
            if (aAction != null)
                aAction.Visible = false;

            IAction aAction_SelectEmployeesAction = this._FindActionByName(ActionSelectEmployeesName);
            if (aAction_SelectEmployeesAction != null)
                aAction_SelectEmployeesAction.Visible = false;

            base.InitializeActionsButtons();
        }

        /// <summary>
        /// Returns null when no action manager is set, so callers need only a null check.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        #region functions

        void _ActionSelectEmployees_Perform()
        {
            _SourceEmployees.SelectEmployees(this.ObjectHolder.Session);
        }

        void _ActionSelectDocTypes_Perform()
        {
            _SourceDocTypes.SelectDocTypes(this.ObjectHolder.Session);
        }

        /// <summary>
        /// Copies the chosen item's ReportType and refreshes the controls, which enables the
        /// reminder term only for ReportType.Reminder. The cast holds because _LoadControlValues
        /// adds only ComboBoxItem entries.
        /// </summary>
        void _ComboBox_ReportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxItem item = (ComboBoxItem)_ComboBox_ReportType.SelectedItem;
            ReportType = item.ReportType;

            _UpdateControls();
        }

        #endregion

        #region overriden methods

        protected override string[] StandardActionNamesToHide
        {
            get { return new string[] { StandardActionNames.ActionDeleteObject }; }
        }

        /// <summary>
        /// The helpers are created before _LoadControlValues and the base activation, so the
        /// selection properties are usable from then on.
        /// </summary>
        protected override void ActivateRoutine()
        {
            _SourceDocTypes = new ReportSourceDocTypes(this);
            _SourceEmployees = new ReportSourceEmployees(this);

            _LoadControlValues();
            base.ActivateRoutine();
        }

        #endregion

        #region properties

        /// <summary>
        /// Stays null until the employee dialog has been confirmed with OK at least once.
        /// </summary>
        public DS.OID[] SelectedExecutors
        {
            get { return _SourceEmployees.SelectedEmployees; }
        }

        /// <summary>
        /// CanGenerateReport may show a message box and return false, in which case nothing is
        /// generated.
        /// </summary>
        void _ActionGenerateReport_Perform()
        {
            if (this.CanGenerateReport)
            {
                this.GenerateReport(PropertyTag.Empty, null);
            }
        }

        /// <summary>
        /// This is not a pure check. With no document types chosen (null or empty), it shows an
        /// informational message box before returning false, so read it only where that prompt is
        /// wanted.
        /// </summary>
        public virtual bool CanGenerateReport
        {
            get
            {
                DS.OID[] aDocTypes = this.CheckedDocumentTypes;

                if (aDocTypes == null || aDocTypes.Length == 0)
                {
                    MessageBox.Show(Resource.NoSelectedDocuments_Msg, Resource.ActionGenerateReport_Description, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Sets the period start to midnight on the first day of the current month (for example,
        /// the 1st when today is the 17th) and leaves the end picker at its default. Adds Expired
        /// at index 0 and Reminder at index 1, then selects index 1. That raises
        /// SelectedIndexChanged and so sets ReportType to Reminder. The initial term of 7 lies
        /// inside the designer's range of 1 to 1000.
        /// </summary>
        private void _LoadControlValues()
        {
            DateTime dateInitial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            _DateTimePickerBeginOfPeriod.Value = dateInitial;

            _NumericUpDown_ReminderTerm.Value = 7;

            _ComboBox_ReportType.Items.Add(new ComboBoxItem(Resource.OverdueTasks_Text, ReportType.Expired));
            int i = _ComboBox_ReportType.Items.Add(new ComboBoxItem(Resource.ReportReminderText, ReportType.Reminder));
            _ComboBox_ReportType.SelectedIndex = i;
        }

        /// <summary>
        /// Converts the decimal value to int; the designer limits it to 1 through 1000.
        /// </summary>
        public int ReminderTerm
        {
            get { return (int)_NumericUpDown_ReminderTerm.Value; }
        }

        /// <summary>
        /// Drops the selection helpers and any error marks before the base shutdown. Reading the
        /// selection properties afterwards fails until ActivateRoutine runs again.
        /// </summary>
        public override void Shutdown()
        {
            _SourceDocTypes = null;
            _SourceEmployees = null;

            _ErrorProvider1.Clear();
            base.Shutdown();
        }

        /// <summary>
        /// Null until the document-type dialog has been confirmed with OK. CanGenerateReport treats
        /// null the same as an empty selection.
        /// </summary>
        public DS.OID[] CheckedDocumentTypes
        {
            get
            {
                return _SourceDocTypes.SelectedDocTypes;
            }
        }

        /// <summary>
        /// Each assignment refreshes control visibility at once.
        /// </summary>
        public bool Reminder
        {
            get { return _Reminder; }
            set
            {
                _Reminder = value;
                _UpdateControls();
            }
        }

        public ReportType ReportType { get; set; }

        /// <summary>
        /// Visibility follows Reminder alone, while the term box is enabled only for
        /// ReportType.Reminder. So with Reminder true and Expired chosen, the term is shown but
        /// greyed out.
        /// </summary>
        private void _UpdateControls()
        {
            _Label_ReminderTerm.Visible = _Label_ReportType.Visible = _NumericUpDown_ReminderTerm.Visible = _ComboBox_ReportType.Visible = this.Reminder;
            _NumericUpDown_ReminderTerm.Enabled = (this.ReportType == ReportType.Reminder);
        }

        #endregion

        /// <summary>
        /// Looks the department up once, through an IDepartment interface holder obtained from the
        /// session for the EDMS module, then caches it. Any exception from the lookup is swallowed
        /// and the unspecified value is returned, so callers must check the result. The using block
        /// disposes the holder even on the early return.
        /// </summary>
        protected DS.OID GetCurrentDepartmentId()
        {
            if (OID.IsEmptyOrUnspecified(_DepartmentId))
            {
                using (InterfaceHolder<IDepartment> aDepartments = new InterfaceHolder<IDepartment>(this.ObjectHolder.Session, "EDMS", typeof(IDepartment).ToString()))
                {
                    try
                    {
                        _DepartmentId = aDepartments.Interface.ID;
                        return _DepartmentId;
                    }
                    catch
                    {
                    }
                }
            }

            return _DepartmentId;
        }

        /// <summary>
        /// The base handler runs first for every name. Then an exact string match sends the name to
        /// at most one of this form's handlers, and any other name gets nothing more.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionGenerateReportName)
            {
                _ActionGenerateReport_Perform();
                return;
            }

            if (actionUniqueName == ActionSelectDocTypesName)
            {
                _ActionSelectDocTypes_Perform();
                return;
            }

            if (actionUniqueName == ActionSelectEmployeesName)
            {
                _ActionSelectEmployees_Perform();
                return;
            }
        }
    }

    /// <summary>
    /// Supplies the action descriptions for the form: the base properties-control actions first,
    /// then document-type selection, employee selection and report generation, all three under the
    /// File menu.
    /// </summary>
    public static class BaseExecutorsReportFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                // A new list is built on each read, so every caller gets an independent array.
                System.Collections.Generic.List<IActionInfo> aActionInfos = new System.Collections.Generic.List<IActionInfo>();

                // View report
                aActionInfos.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                // Select doc types
                ActionInfo aActionInfo_SetDocTypes = new ActionInfo(BaseExecutorsReportForm.ActionSelectDocTypesName,
                                                                    Resource.ActionDocumentTypes_Description,
                                                                    Resource.ActionDocumentTypes_Description,
                                                                    Resource.image_DocumentOK, 20,
                                                                    ToolStripItemDisplayStyle.ImageAndText,
                                                                    true,
                                                                    StandardMenuNames.MenuItemFile,
                                                                    null, false, Shortcut.None, 1);
                aActionInfos.Add(aActionInfo_SetDocTypes);

                ActionInfo aActionInfo_SelectEmployees = new ActionInfo(BaseExecutorsReportForm.ActionSelectEmployeesName,
                                                                        Resource.ActionSelectEmployees_Description,
                                                                        Resource.ActionSelectEmployees_Description,
                                                                        Resource.image_UsersPreferences, 21,
                                                                        ToolStripItemDisplayStyle.ImageAndText,
                                                                        true,
                                                                        StandardMenuNames.MenuItemFile,
                                                                        null, false, Shortcut.None, 2);
                aActionInfos.Add(aActionInfo_SelectEmployees);

                // Generate report
                ActionInfo aActionInfo_GenerateReport = new ActionInfo(BaseExecutorsReportForm.ActionGenerateReportName,
                                                                       Resource.ActionGenerateReport_Description,
                                                                       Resource.ActionGenerateReport_Description,
                                                                       ReportOnControl.Resource.document_gear, 22,
                                                                       ToolStripItemDisplayStyle.ImageAndText,
                                                                       true,
                                                                       StandardMenuNames.MenuItemFile,
                                                                       null, false, Shortcut.None, 3);
                aActionInfos.Add(aActionInfo_GenerateReport);

                return aActionInfos.ToArray();
            }
        }
    }
}
