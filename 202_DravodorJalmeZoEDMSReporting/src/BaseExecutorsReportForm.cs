/*
 * Hosts a reporting control where the user checks document types in a grid, picks executors from a
 * group address book, sets a period and, in reminder mode, a reminder term. On activation, grid
 * columns are built first, then default values are loaded, then the executor picker is set up. The
 * generate action first checks that at least one document type is checked, showing an error icon
 * on the grid if none is. It then calls the inherited GenerateReport. The document-type dictionary
 * and its folder container are opened lazily, cached in fields and released in Shutdown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.EDMS.Reporting.Components;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Interfaces.Logic;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using Microsoft.Reporting.WinForms;
using Dravodor.JalmeZo.ApplicationServer.AttributeValueModifier;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ObjectModel.Utils.PrintSupport.Excel;
using Action=Dravodor.FUIS.Action;

namespace Dravodor.JalmeZo.EDMS.Reporting
{
    public class BaseExecutorsReportForm : BaseReportingControl
    {
        DS.TPropertyTag ObjectOID = 
            ApplicationServer.Converters.PropertyTag.FromUInt32(4027387648u);

        #region Actions

        /// <summary>
        /// Configured and registered with the action manager in InitializeActionsButtons; its
        /// Perform event drives report generation.
        /// </summary>
        readonly Action _ActionGenerateReport = new Action();

        #endregion

        #region Construction

        public BaseExecutorsReportForm()
        {
            InitializeComponent();

            // Goes through the Reminder setter, so the report-type and reminder-term controls
            // start hidden.
            Reminder = false;
            _ComboBox_ReportType.SelectedIndexChanged += _ComboBox_ReportType_SelectedIndexChanged;
        }

        #endregion

        #region Handlers of controls.

        /// <summary>
        /// The combo only ever holds ComboBoxItem instances, added in _LoadControlValues; the
        /// chosen report type is copied into ReportType so _UpdateControls can enable or disable
        /// the reminder-term spinner.
        /// </summary>
        void _ComboBox_ReportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxItem item = (ComboBoxItem)_ComboBox_ReportType.SelectedItem;
            ReportType = item.ReportType;
            _UpdateControls();
        }
        #endregion

        #region Actions facility.

        /// <summary>
        /// The generate action is appended to the action manager before the base class adds its own
        /// actions.
        /// </summary>
        protected override void InitializeActionsButtons()
  {
   _ActionGenerateReport.Description = Resource.ActionGenerateReport_Description;
   _ActionGenerateReport.Name = "_ActionGenerateReport_ParamsForm";
   _ActionGenerateReport.Text = Resource.ActionGenerateReport_Description;
   _ActionGenerateReport.Image = ReportOnControl.Resource.document_gear;
   _ActionGenerateReport.Perform += _ActionGenerateReport_Perform;
   _ActionManager.AppendAction(_ActionGenerateReport);
   base.InitializeActionsButtons();
  }

  /// <summary>
  /// Removes the standard delete-object action from this control's toolbar.
  /// </summary>
  protected override string[] StandardActionNamesToHide
  {
   get
   {
    return new[]
             {
              StandardActionNames.ActionDeleteObject,
             };
   }
  }

  /// <summary>
  /// Order matters: _InitializeColumns creates _ColumnValueProvider, which _LoadControlValues uses
  /// for SetSelection; swapping the calls would dereference a null provider.
  /// </summary>
  protected override void ActivateRoutine()
  {
            _InitializeColumns();
            _LoadControlValues();
            _LoadDepartmentControl();
            base.ActivateRoutine();
  }

        void _InitializeColumns()
        {

            // The category description supplies the attribute descriptors used as column headers;
            // anything other than exactly one non-null result aborts activation.
            ICategoryDescriptionHolder[] attributes = ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { ExternalModules.EDMS.Schema.Category.CategoryId });
            if (attributes == null || attributes.Length != 1 || attributes[0] == null)
                throw new InvalidOperationException("Categories not found: ");
            // Wraps the grid's existing value provider so the checkbox column reports check state,
            // and keeps a reference so CheckedDocumentTypes can read the selection.
            _ColumnValueProvider = new CheckBoxColumnValueProvider(_ObjectContainerControl, _ObjectContainerControl.ColumnValueProvider);
            _ColumnValueProvider.SelectionChanged += _ColumnValueProvider_SelectionChanged;
            _ObjectContainerControl.ColumnValueProvider = _ColumnValueProvider;
            
            // The checkbox column goes at index 0 with a fixed 24-pixel width; the two attribute
            // columns added next share the remaining width.
            IDataGridViewFieldSettings fieldSettings = _ObjectContainerControl.Columns.Insert(0, null, typeof(DataGridViewCheckBoxColumn));
            fieldSettings.Resizable = false;
            fieldSettings.Width = 24;

            fieldSettings = _ObjectContainerControl.Columns.Add(attributes[0][ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName]);
            fieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            fieldSettings = _ObjectContainerControl.Columns.Add(attributes[0][ExternalModules.EDMS.Schema.PropertyTags.ObjectWithUniqueName.UniqueName]);
            fieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        }

        /// <summary>
        /// Clears the "nothing selected" error as soon as the user changes the checked rows.
        /// </summary>
        void _ColumnValueProvider_SelectionChanged(object sender, EventArgs e)
        {
            _ErrorProvider1.SetError(_ObjectContainerControl, null);
        }


        /// <summary>
        /// Overrides the designer's single-select setting and binds the picker to the
        /// delivery-groups address book of the current session.
        /// </summary>
        void _LoadDepartmentControl()
        {
            _DepartmentControl.Session = ObjectHolder.Session;
            _DepartmentControl.AddressBookOID = ExternalModules.EDMS.Schema.AddressBook.GroupsOfDeliveryOID;
            _DepartmentControl.MultiSelect = true;
            _DepartmentControl.Refresh();
            _DepartmentControl.LoadComponentSettings();
        }

        public DS.OID[] SelectedExecutors
        {
            get
            {
                return _DepartmentControl.SelectedItems;
            }
        }

        void _ActionGenerateReport_Perform(object sender, EventArgs e)
        {
            if (CanGenerateReport)
                GenerateReport(ApplicationServer.Converters.PropertyTag.Empty, null);
        }






        /// <summary>
        /// Has side effects: it always clears the grid's error first and sets it again only when
        /// nothing is checked. The padding of -32 draws the icon inside the grid's edge.
        /// </summary>
        public virtual bool CanGenerateReport
        {
            get
            {
                DS.OID[] checkedDocumentTypes = CheckedDocumentTypes;
                _ErrorProvider1.SetError(_ObjectContainerControl, null);
                if (checkedDocumentTypes == null || checkedDocumentTypes.Length == 0)
                {
                    _ErrorProvider1.SetIconPadding(_ObjectContainerControl, -32);
                    _ErrorProvider1.SetError(_ObjectContainerControl, Resource.NoSelectedDocuments_Msg);
                    return false;
                }
                return true;
            }
        }

        #endregion


        #region Destruction
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);            
        }
        #endregion

        #region Windows Forms Designer generated code

        private System.ComponentModel.IContainer components;
        protected ErrorProvider _ErrorProvider1;
        protected SplitContainer _SplitContainer2;
        protected Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.DepartmentControl _DepartmentControl;
        protected ReportViewer _ReportViewer;
        protected SplitContainer _SplitContainer1;
        protected GroupBox groupBox1;
        protected ObjectContainerControl _ObjectContainerControl;
        protected GroupBox _GroupBox_ReportingPeriod;
        protected Progress _ProgressBar;
        protected Label _LabelEndOfPeriod;
        protected Label _LabelBeginOfPeriod;
        protected DateTimePicker _DateTimePickerEndOfPeriod;
        protected DateTimePicker _DateTimePickerBeginOfPeriod;
        private NumericUpDown _NumericUpDown_ReminderTerm;
        private Label _Label_ReminderTerm;
        private ComboBox _ComboBox_ReportType;
        private Label _Label_ReportType;
        /// <summary>
        /// Cached by DocumentTypesDictionary on first access and disposed in Shutdown.
        /// </summary>
        IObjectHolder _DocumentTypesDictionary;
        CheckBoxColumnValueProvider _ColumnValueProvider;
        /// <summary>
        /// Cached by DocumentTypesContainer; it stays null if the dictionary or its folders
        /// property is missing.
        /// </summary>
        IObjectContainer _DocumentTypesContainer;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseExecutorsReportForm));
            this._SplitContainer2 = new System.Windows.Forms.SplitContainer();
            this._DepartmentControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.DepartmentControl();
            this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this._SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._GroupBox_ReportingPeriod = new System.Windows.Forms.GroupBox();
            this._NumericUpDown_ReminderTerm = new System.Windows.Forms.NumericUpDown();
            this._Label_ReminderTerm = new System.Windows.Forms.Label();
            this._ComboBox_ReportType = new System.Windows.Forms.ComboBox();
            this._Label_ReportType = new System.Windows.Forms.Label();
            this._LabelEndOfPeriod = new System.Windows.Forms.Label();
            this._LabelBeginOfPeriod = new System.Windows.Forms.Label();
            this._DateTimePickerEndOfPeriod = new System.Windows.Forms.DateTimePicker();
            this._DateTimePickerBeginOfPeriod = new System.Windows.Forms.DateTimePicker();
            this._ErrorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._ProgressBar = new Components.Progress();
            this._SplitContainer2.Panel1.SuspendLayout();
            this._SplitContainer2.Panel2.SuspendLayout();
            this._SplitContainer2.SuspendLayout();
            this._SplitContainer1.Panel1.SuspendLayout();
            this._SplitContainer1.Panel2.SuspendLayout();
            this._SplitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this._GroupBox_ReportingPeriod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown_ReminderTerm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // _SplitContainer2
            // 
            this._SplitContainer2.AccessibleDescription = null;
            this._SplitContainer2.AccessibleName = null;
            resources.ApplyResources(this._SplitContainer2, "_SplitContainer2");
            this._SplitContainer2.BackgroundImage = null;
            this._ErrorProvider1.SetError(this._SplitContainer2, resources.GetString("_SplitContainer2.Error"));
            this._SplitContainer2.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._SplitContainer2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer2.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._SplitContainer2, ((int)(resources.GetObject("_SplitContainer2.IconPadding"))));
            this._SplitContainer2.Name = "_SplitContainer2";
            // 
            // _SplitContainer2.Panel1
            // 
            this._SplitContainer2.Panel1.AccessibleDescription = null;
            this._SplitContainer2.Panel1.AccessibleName = null;
            resources.ApplyResources(this._SplitContainer2.Panel1, "_SplitContainer2.Panel1");
            this._SplitContainer2.Panel1.BackgroundImage = null;
            this._SplitContainer2.Panel1.Controls.Add(this._DepartmentControl);
            this._ErrorProvider1.SetError(this._SplitContainer2.Panel1, resources.GetString("_SplitContainer2.Panel1.Error"));
            this._SplitContainer2.Panel1.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._SplitContainer2.Panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer2.Panel1.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._SplitContainer2.Panel1, ((int)(resources.GetObject("_SplitContainer2.Panel1.IconPadding"))));
            // 
            // _SplitContainer2.Panel2
            // 
            this._SplitContainer2.Panel2.AccessibleDescription = null;
            this._SplitContainer2.Panel2.AccessibleName = null;
            resources.ApplyResources(this._SplitContainer2.Panel2, "_SplitContainer2.Panel2");
            this._SplitContainer2.Panel2.BackgroundImage = null;
            this._SplitContainer2.Panel2.Controls.Add(this._ReportViewer);
            this._ErrorProvider1.SetError(this._SplitContainer2.Panel2, resources.GetString("_SplitContainer2.Panel2.Error"));
            this._SplitContainer2.Panel2.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._SplitContainer2.Panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer2.Panel2.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._SplitContainer2.Panel2, ((int)(resources.GetObject("_SplitContainer2.Panel2.IconPadding"))));
            // 
            // _DepartmentControl
            // 
            this._DepartmentControl.AccessibleDescription = null;
            this._DepartmentControl.AccessibleName = null;
            resources.ApplyResources(this._DepartmentControl, "_DepartmentControl");
            this._DepartmentControl.BackgroundImage = null;
            this._DepartmentControl.Columns = null;
            this._DepartmentControl.DepartamentSelect = false;
            this._DepartmentControl.DistributionListsVisiblity = true;
            this._ErrorProvider1.SetError(this._DepartmentControl, resources.GetString("_DepartmentControl.Error"));
            this._DepartmentControl.Filter = false;
            this._DepartmentControl.Font = null;
            this._DepartmentControl.HideList = false;
            this._DepartmentControl.HideTree = false;
            this._ErrorProvider1.SetIconAlignment(this._DepartmentControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DepartmentControl.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._DepartmentControl, ((int)(resources.GetObject("_DepartmentControl.IconPadding"))));
            this._DepartmentControl.MultiSelect = false;
            this._DepartmentControl.Name = "_DepartmentControl";
            this._DepartmentControl.UserOID = ((DS.OID)(resources.GetObject("_DepartmentControl.UserOID")));
            // 
            // _ReportViewer
            // 
            this._ReportViewer.AccessibleDescription = null;
            this._ReportViewer.AccessibleName = null;
            resources.ApplyResources(this._ReportViewer, "_ReportViewer");
            this._ReportViewer.BackgroundImage = null;
            this._ErrorProvider1.SetError(this._ReportViewer, resources.GetString("_ReportViewer.Error"));
            this._ReportViewer.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._ReportViewer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ReportViewer.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._ReportViewer, ((int)(resources.GetObject("_ReportViewer.IconPadding"))));
            this._ReportViewer.Name = "_ReportViewer";
            // 
            // _SplitContainer1
            // 
            this._SplitContainer1.AccessibleDescription = null;
            this._SplitContainer1.AccessibleName = null;
            resources.ApplyResources(this._SplitContainer1, "_SplitContainer1");
            this._SplitContainer1.BackgroundImage = null;
            this._ErrorProvider1.SetError(this._SplitContainer1, resources.GetString("_SplitContainer1.Error"));
            this._SplitContainer1.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._SplitContainer1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer1.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._SplitContainer1, ((int)(resources.GetObject("_SplitContainer1.IconPadding"))));
            this._SplitContainer1.Name = "_SplitContainer1";
            // 
            // _SplitContainer1.Panel1
            // 
            this._SplitContainer1.Panel1.AccessibleDescription = null;
            this._SplitContainer1.Panel1.AccessibleName = null;
            resources.ApplyResources(this._SplitContainer1.Panel1, "_SplitContainer1.Panel1");
            this._SplitContainer1.Panel1.BackgroundImage = null;
            this._SplitContainer1.Panel1.Controls.Add(this.groupBox1);
            this._ErrorProvider1.SetError(this._SplitContainer1.Panel1, resources.GetString("_SplitContainer1.Panel1.Error"));
            this._SplitContainer1.Panel1.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._SplitContainer1.Panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer1.Panel1.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._SplitContainer1.Panel1, ((int)(resources.GetObject("_SplitContainer1.Panel1.IconPadding"))));
            // 
            // _SplitContainer1.Panel2
            // 
            this._SplitContainer1.Panel2.AccessibleDescription = null;
            this._SplitContainer1.Panel2.AccessibleName = null;
            resources.ApplyResources(this._SplitContainer1.Panel2, "_SplitContainer1.Panel2");
            this._SplitContainer1.Panel2.BackgroundImage = null;
            this._SplitContainer1.Panel2.Controls.Add(this._GroupBox_ReportingPeriod);
            this._ErrorProvider1.SetError(this._SplitContainer1.Panel2, resources.GetString("_SplitContainer1.Panel2.Error"));
            this._SplitContainer1.Panel2.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._SplitContainer1.Panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer1.Panel2.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._SplitContainer1.Panel2, ((int)(resources.GetObject("_SplitContainer1.Panel2.IconPadding"))));
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this._ObjectContainerControl);
            this._ErrorProvider1.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this.groupBox1.Font = null;
            this._ErrorProvider1.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _ObjectContainerControl
            // 
            this._ObjectContainerControl.AccessibleDescription = null;
            this._ObjectContainerControl.AccessibleName = null;
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.BackgroundImage = null;
            this._ErrorProvider1.SetError(this._ObjectContainerControl, resources.GetString("_ObjectContainerControl.Error"));
            this._ObjectContainerControl.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._ObjectContainerControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ObjectContainerControl.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._ObjectContainerControl, ((int)(resources.GetObject("_ObjectContainerControl.IconPadding"))));
            this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.ShowLinkedDocument = false;
            // 
            // _GroupBox_ReportingPeriod
            // 
            this._GroupBox_ReportingPeriod.AccessibleDescription = null;
            this._GroupBox_ReportingPeriod.AccessibleName = null;
            resources.ApplyResources(this._GroupBox_ReportingPeriod, "_GroupBox_ReportingPeriod");
            this._GroupBox_ReportingPeriod.BackgroundImage = null;
            this._GroupBox_ReportingPeriod.Controls.Add(this._NumericUpDown_ReminderTerm);
            this._GroupBox_ReportingPeriod.Controls.Add(this._Label_ReminderTerm);
            this._GroupBox_ReportingPeriod.Controls.Add(this._ComboBox_ReportType);
            this._GroupBox_ReportingPeriod.Controls.Add(this._Label_ReportType);
            this._GroupBox_ReportingPeriod.Controls.Add(this._LabelEndOfPeriod);
            this._GroupBox_ReportingPeriod.Controls.Add(this._LabelBeginOfPeriod);
            this._GroupBox_ReportingPeriod.Controls.Add(this._DateTimePickerEndOfPeriod);
            this._GroupBox_ReportingPeriod.Controls.Add(this._DateTimePickerBeginOfPeriod);
            this._ErrorProvider1.SetError(this._GroupBox_ReportingPeriod, resources.GetString("_GroupBox_ReportingPeriod.Error"));
            this._GroupBox_ReportingPeriod.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._GroupBox_ReportingPeriod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBox_ReportingPeriod.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._GroupBox_ReportingPeriod, ((int)(resources.GetObject("_GroupBox_ReportingPeriod.IconPadding"))));
            this._GroupBox_ReportingPeriod.Name = "_GroupBox_ReportingPeriod";
            this._GroupBox_ReportingPeriod.TabStop = false;
            // 
            // _NumericUpDown_ReminderTerm
            // 
            this._NumericUpDown_ReminderTerm.AccessibleDescription = null;
            this._NumericUpDown_ReminderTerm.AccessibleName = null;
            resources.ApplyResources(this._NumericUpDown_ReminderTerm, "_NumericUpDown_ReminderTerm");
            this._ErrorProvider1.SetError(this._NumericUpDown_ReminderTerm, resources.GetString("_NumericUpDown_ReminderTerm.Error"));
            this._NumericUpDown_ReminderTerm.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._NumericUpDown_ReminderTerm, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NumericUpDown_ReminderTerm.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._NumericUpDown_ReminderTerm, ((int)(resources.GetObject("_NumericUpDown_ReminderTerm.IconPadding"))));
            this._NumericUpDown_ReminderTerm.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._NumericUpDown_ReminderTerm.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._NumericUpDown_ReminderTerm.Name = "_NumericUpDown_ReminderTerm";
            this._NumericUpDown_ReminderTerm.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _Label_ReminderTerm
            // 
            this._Label_ReminderTerm.AccessibleDescription = null;
            this._Label_ReminderTerm.AccessibleName = null;
            resources.ApplyResources(this._Label_ReminderTerm, "_Label_ReminderTerm");
            this._ErrorProvider1.SetError(this._Label_ReminderTerm, resources.GetString("_Label_ReminderTerm.Error"));
            this._Label_ReminderTerm.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._Label_ReminderTerm, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_ReminderTerm.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._Label_ReminderTerm, ((int)(resources.GetObject("_Label_ReminderTerm.IconPadding"))));
            this._Label_ReminderTerm.Name = "_Label_ReminderTerm";
            // 
            // _ComboBox_ReportType
            // 
            this._ComboBox_ReportType.AccessibleDescription = null;
            this._ComboBox_ReportType.AccessibleName = null;
            resources.ApplyResources(this._ComboBox_ReportType, "_ComboBox_ReportType");
            this._ComboBox_ReportType.BackgroundImage = null;
            this._ComboBox_ReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ErrorProvider1.SetError(this._ComboBox_ReportType, resources.GetString("_ComboBox_ReportType.Error"));
            this._ComboBox_ReportType.Font = null;
            this._ComboBox_ReportType.FormattingEnabled = true;
            this._ErrorProvider1.SetIconAlignment(this._ComboBox_ReportType, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ComboBox_ReportType.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._ComboBox_ReportType, ((int)(resources.GetObject("_ComboBox_ReportType.IconPadding"))));
            this._ComboBox_ReportType.Name = "_ComboBox_ReportType";
            // 
            // _Label_ReportType
            // 
            this._Label_ReportType.AccessibleDescription = null;
            this._Label_ReportType.AccessibleName = null;
            resources.ApplyResources(this._Label_ReportType, "_Label_ReportType");
            this._ErrorProvider1.SetError(this._Label_ReportType, resources.GetString("_Label_ReportType.Error"));
            this._Label_ReportType.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._Label_ReportType, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_ReportType.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._Label_ReportType, ((int)(resources.GetObject("_Label_ReportType.IconPadding"))));
            this._Label_ReportType.Name = "_Label_ReportType";
            // 
            // _LabelEndOfPeriod
            // 
            this._LabelEndOfPeriod.AccessibleDescription = null;
            this._LabelEndOfPeriod.AccessibleName = null;
            resources.ApplyResources(this._LabelEndOfPeriod, "_LabelEndOfPeriod");
            this._ErrorProvider1.SetError(this._LabelEndOfPeriod, resources.GetString("_LabelEndOfPeriod.Error"));
            this._LabelEndOfPeriod.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._LabelEndOfPeriod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelEndOfPeriod.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._LabelEndOfPeriod, ((int)(resources.GetObject("_LabelEndOfPeriod.IconPadding"))));
            this._LabelEndOfPeriod.Name = "_LabelEndOfPeriod";
            // 
            // _LabelBeginOfPeriod
            // 
            this._LabelBeginOfPeriod.AccessibleDescription = null;
            this._LabelBeginOfPeriod.AccessibleName = null;
            resources.ApplyResources(this._LabelBeginOfPeriod, "_LabelBeginOfPeriod");
            this._ErrorProvider1.SetError(this._LabelBeginOfPeriod, resources.GetString("_LabelBeginOfPeriod.Error"));
            this._LabelBeginOfPeriod.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._LabelBeginOfPeriod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelBeginOfPeriod.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._LabelBeginOfPeriod, ((int)(resources.GetObject("_LabelBeginOfPeriod.IconPadding"))));
            this._LabelBeginOfPeriod.Name = "_LabelBeginOfPeriod";
            // 
            // _DateTimePickerEndOfPeriod
            // 
            this._DateTimePickerEndOfPeriod.AccessibleDescription = null;
            this._DateTimePickerEndOfPeriod.AccessibleName = null;
            resources.ApplyResources(this._DateTimePickerEndOfPeriod, "_DateTimePickerEndOfPeriod");
            this._DateTimePickerEndOfPeriod.BackgroundImage = null;
            this._DateTimePickerEndOfPeriod.CalendarFont = null;
            this._DateTimePickerEndOfPeriod.CustomFormat = null;
            this._ErrorProvider1.SetError(this._DateTimePickerEndOfPeriod, resources.GetString("_DateTimePickerEndOfPeriod.Error"));
            this._DateTimePickerEndOfPeriod.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._DateTimePickerEndOfPeriod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePickerEndOfPeriod.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._DateTimePickerEndOfPeriod, ((int)(resources.GetObject("_DateTimePickerEndOfPeriod.IconPadding"))));
            this._DateTimePickerEndOfPeriod.Name = "_DateTimePickerEndOfPeriod";
            // 
            // _DateTimePickerBeginOfPeriod
            // 
            this._DateTimePickerBeginOfPeriod.AccessibleDescription = null;
            this._DateTimePickerBeginOfPeriod.AccessibleName = null;
            resources.ApplyResources(this._DateTimePickerBeginOfPeriod, "_DateTimePickerBeginOfPeriod");
            this._DateTimePickerBeginOfPeriod.BackgroundImage = null;
            this._DateTimePickerBeginOfPeriod.CalendarFont = null;
            this._DateTimePickerBeginOfPeriod.CustomFormat = null;
            this._ErrorProvider1.SetError(this._DateTimePickerBeginOfPeriod, resources.GetString("_DateTimePickerBeginOfPeriod.Error"));
            this._DateTimePickerBeginOfPeriod.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._DateTimePickerBeginOfPeriod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePickerBeginOfPeriod.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._DateTimePickerBeginOfPeriod, ((int)(resources.GetObject("_DateTimePickerBeginOfPeriod.IconPadding"))));
            this._DateTimePickerBeginOfPeriod.Name = "_DateTimePickerBeginOfPeriod";
            // 
            // _ErrorProvider1
            // 
            this._ErrorProvider1.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider1, "_ErrorProvider1");
            // 
            // _ProgressBar
            // 
            this._ProgressBar.AccessibleDescription = null;
            this._ProgressBar.AccessibleName = null;
            resources.ApplyResources(this._ProgressBar, "_ProgressBar");
            this._ProgressBar.BackgroundImage = null;
            this._ErrorProvider1.SetError(this._ProgressBar, resources.GetString("_ProgressBar.Error"));
            this._ProgressBar.Font = null;
            this._ErrorProvider1.SetIconAlignment(this._ProgressBar, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ProgressBar.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this._ProgressBar, ((int)(resources.GetObject("_ProgressBar.IconPadding"))));
            this._ProgressBar.Maximum = 100;
            this._ProgressBar.Name = "_ProgressBar";
            this._ProgressBar.Step = 10;
            this._ProgressBar.Value = 0;
            // 
            // BaseExecutorsReportForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this._SplitContainer2);
            this.Controls.Add(this._SplitContainer1);
            this.Controls.Add(this._ProgressBar);
            this._ErrorProvider1.SetError(this, resources.GetString("$this.Error"));
            this.Font = null;
            this._ErrorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "BaseExecutorsReportForm";
            this._SplitContainer2.Panel1.ResumeLayout(false);
            this._SplitContainer2.Panel2.ResumeLayout(false);
            this._SplitContainer2.ResumeLayout(false);
            this._SplitContainer1.Panel1.ResumeLayout(false);
            this._SplitContainer1.Panel1.PerformLayout();
            this._SplitContainer1.Panel2.ResumeLayout(false);
            this._SplitContainer1.Panel2.PerformLayout();
            this._SplitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this._GroupBox_ReportingPeriod.ResumeLayout(false);
            this._GroupBox_ReportingPeriod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown_ReminderTerm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Unspecified until GetCurrentDepartmentId resolves it; it is then cached for later calls.
        /// </summary>
        private DS.OID _DepartmentId = ApplicationServer.Converters.OID.Unspecified;

        #region Getting access to data.

        /// <summary>
        /// Wraps a single property restriction on the document type's search priority, compared
        /// with the given priority value.
        /// </summary>
        DS.TableRestriction GetSearchPriorityRestriction(int priority)
        {
            return new DS.TableRestriction
                       {
                           RestrictionType = 4,
                           Restriction = new object[]
                                             {
                                                 new PropertyRestrictionHelper(ExternalModules.EDMS.Schema.PropertyTags.DocumentType.SearchPriority, priority, 4).GetRestriction()
                                             }
                       };
        }

        /// <summary>
        /// Keeps only the container's types that are, or inherit from, the registration-document
        /// category, and joins their OID matches with a search-priority-1000 condition. For types
        /// [A, B, C] where only A and C inherit, the inner restriction holds OID matches for A and
        /// C. If no type qualifies, the inner list is empty.
        /// </summary>
        DS.TableRestriction GetDocumentTypesRestriction()
        {
            DS.TableRestriction typesRestriction = new DS.TableRestriction();
            typesRestriction.RestrictionType = 1;
            DS.OID[] documentTypes = DocumentTypesContainer.GetObjectOIDs(0, true);
            // Fills the array with the same base category so IsOrInheritedFrom tests each document
            // type against it pairwise, returning one flag per type.
            DS.OID[] baseCategories = new DS.OID[documentTypes.Length];
            for (int i = 0; i < baseCategories.Length; i++)
                baseCategories[i] = ExternalModules.EDMS.Schema.DocumentRegistration_Document.CategoryId;
            bool[] inherited = ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(documentTypes, baseCategories);
            List<DS.OID> registrationTypes = new List<DS.OID>();
            for (int i = 0; i < documentTypes.Length; i++)
            {
                if (inherited[i])
                    registrationTypes.Add(documentTypes[i]);
            }
            object[] typeRestrictions = new object[registrationTypes.Count];
            for (int i = 0; i < registrationTypes.Count; i++)
                typeRestrictions[i] = new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID, registrationTypes[i], 4).GetRestriction();
            typesRestriction.Restriction = typeRestrictions;
            return new DS.TableRestriction
                       {
                           RestrictionType = 0,
                           Restriction = new object[] { typesRestriction, GetSearchPriorityRestriction(1000) }
                       };
        }

        /// <summary>
        /// Sets defaults. The begin date is the first day of the current month (for example, 17
        /// March gives 1 March, midnight), the reminder term is 7, and the incoming-letter type is
        /// pre-checked. The end date keeps its designer value.
        /// </summary>
        private void _LoadControlValues()
        {
            _LoadObjectContainer();
            DateTime now = DateTime.Now;
            DateTime startDayOfQuerter = new DateTime(now.Year, now.Month, 1);
            _DateTimePickerBeginOfPeriod.Value = startDayOfQuerter;
            _NumericUpDown_ReminderTerm.Value = 7;
            _ColumnValueProvider.SetSelection(new DS.OID[] { ExternalModules.EDMS.Schema.CA_IncomingLetter.CategoryId });

            _ComboBox_ReportType.Items.Add(new ComboBoxItem(Resource.OverdueTasks_Text, ReportType.Expired));
            // Setting SelectedIndex raises SelectedIndexChanged, already wired in the constructor,
            // so ReportType becomes Reminder and the controls refresh.
            int index = _ComboBox_ReportType.Items.Add(new ComboBoxItem(Resource.Reminders_Text, ReportType.Reminder));
            _ComboBox_ReportType.SelectedIndex = index;
        }

        /// <summary>
        /// If the container cannot be opened, the grid is left unbound. The restriction is applied
        /// before the container is assigned.
        /// </summary>
        private void _LoadObjectContainer()
        {
            if (DocumentTypesContainer == null)
                return;
            DS.TableRestriction documentTypesRestriction = GetDocumentTypesRestriction();
            _ObjectContainerControl.RestrictObjectContainer(documentTypesRestriction);
            _ObjectContainerControl.ObjectContainer = DocumentTypesContainer;
        }
        
        IObjectHolder DocumentTypesDictionary
        {
            get
            {
                if (_DocumentTypesDictionary == null)
                    _DocumentTypesDictionary = ObjectHolder.Session.OpenObject(ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID, null);
                return _DocumentTypesDictionary;
            }
        }

        /// <summary>
        /// A null result is not cached, so each later access retries opening the folders property.
        /// </summary>
        IObjectContainer DocumentTypesContainer
        {
            get
            {
                if (_DocumentTypesContainer != null)
                    return _DocumentTypesContainer;
                if (DocumentTypesDictionary == null)
                    return null;
                IObjectPropertyHolder propHolder = DocumentTypesDictionary[ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag];
                if (propHolder != null)
                    _DocumentTypesContainer = propHolder.OpenChildrenObjectsContainer();
                return _DocumentTypesContainer;
            }
        }
        #endregion

        #region Public properties.
        /// <summary>
        /// The designer limits the spinner to 1–1000, so the cast from decimal to int cannot
        /// overflow.
        /// </summary>
        public int ReminderTerm
        {
            get { return (int)_NumericUpDown_ReminderTerm.Value;}
        }
        /// <summary>
        /// Releases the lazily opened container and dictionary, clears error icons, and detaches
        /// from the value provider, which is null if activation never ran.
        /// </summary>
        public override void Shutdown()
        {
            Disposable.TryDisposeAndClear(ref _DocumentTypesContainer);
            Disposable.TryDisposeAndClear(ref _DocumentTypesDictionary);
            _ErrorProvider1.Clear();
            if (_ColumnValueProvider != null)
                _ColumnValueProvider.SelectionChanged -= _ColumnValueProvider_SelectionChanged;
            base.Shutdown();
        }

        /// <summary>
        /// Returns an empty array rather than null when the column value provider has not been
        /// created yet.
        /// </summary>
        public DS.OID[] CheckedDocumentTypes
        {
            get { return _PrepareSelection(_ColumnValueProvider); }
        }
        #endregion

        #region Static helpers.
        DS.OID[] _PrepareSelection(ISelectionProvider selectionProvider)
        {
            if (selectionProvider == null)
                return new DS.OID[0];
            return SelectionProviderHelper.GetSelectedOIDs(selectionProvider).ToArray();
        }

        /// <summary>
        /// Pairs a display text with a report type; ToString provides the text the combo box shows.
        /// </summary>
        public class ComboBoxItem
        {
            public ComboBoxItem(string name, ReportType reportType)
            {
                Name = name;
                this.ReportType = reportType;
            }
            public string Name { get; set; }
            public ReportType ReportType { get; set; }
            public override string ToString()
            {
                return Name;
            }
        }

        bool _Reminder;
        /// <summary>
        /// Every assignment refreshes control visibility through _UpdateControls.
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
        public ReportType ReportType{ get; set; }

        /// <summary>
        /// Reminder controls whether the four report-type and term controls are visible. The term
        /// spinner is enabled only for the Reminder report type. For example, with Reminder true
        /// and Expired selected, the spinner is shown but disabled.
        /// </summary>
        void _UpdateControls()
        {
            _NumericUpDown_ReminderTerm.Visible = _ComboBox_ReportType.Visible = _Label_ReminderTerm.Visible =
            _Label_ReportType.Visible = Reminder;
            _NumericUpDown_ReminderTerm.Enabled = ReportType == ReportType.Reminder;
        }

        /// <summary>
        /// Resolves the department once through the EDMS IDepartment interface. Any exception is
        /// swallowed, leaving the cached value unchanged, so a later call tries again.
        /// </summary>
        protected DS.OID GetCurrentDepartmentId()
        {
            try
            {
                if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_DepartmentId))
                {
                    using (InterfaceHolder<IDepartment> departmentInterface = new
                       InterfaceHolder<IDepartment>(ObjectHolder.Session, "EDMS", typeof(IDepartment).ToString()))
                    {
                        _DepartmentId = departmentInterface.Interface.ID;
                    }
                }
            }
            catch (System.Exception)
            {
                 
            }
            return _DepartmentId;
        }
        #endregion
        
    }
}
