/*
 * Lets the user pick a date range and source folders, then shows an outgoing-letters report whose
 * RDLC layout comes from a file attached to the current object. _LoadControlsValues creates the
 * shared _SourceFolders, defaults it to the department outbox and sets the pickers to the current
 * month so far. ActionPerform sends the two toolbar action names to the folder-selection or
 * report-generation handler. Generation finds the attachment named by the RdlcFileForReport
 * attribute and loads it into the viewer. It then runs OutgoingLettersReport.Generate and binds
 * the result to the two binding sources the designer registered as the report's data sources.
 */
using System;



using System.Windows.Forms;


using System.IO;

using System.ComponentModel;



using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ObjectModel.Data;



using DS;

using Dravodor.FUIS.ErrorUI;






using Dravodor.JalmeZo.ApplicationServer.Converters;

using Dravodor.FUIS;


using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;


using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;



using Microsoft.Reporting.WinForms;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using Dravodor.TemplateLibrary;



using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;


using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.PropertiesControls;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;



namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.OutgoingLetters

{
    /// <summary>
    /// Hidden from the designer toolbox; instances are created through
    /// OutgoingLettersFormInfo.CreateInstance.
    /// </summary>
    [Browsable(false)]

    [ToolboxItem(false)]

    internal class OutgoingLettersForm : BasePropertiesControlEasy

    {

        /// <summary>
        /// ActionPerform matches incoming names against this exact string, and
        /// OutgoingLettersFormInfo registers its toolbar entry with this same field, so both sides
        /// change together.
        /// </summary>
        public static string ActionGenerateReportName = "OutgoingLettersForm.ActionGenerateReport";



        public static string ActionSelectFoldersName = "OutgoingLettersForm._ActionSelectFolders_ParamsForm";

        /// <summary>
        /// The full type name serves as FormUniqueName and as the info class's UniqueName, so
        /// renaming or moving the class changes the key under which desktop data is saved.
        /// </summary>
        public static string UniqueName = typeof(OutgoingLettersForm).FullName;



        /// <summary>
        /// Null until _LoadControlsValues runs, so both action handlers depend on the controls
        /// having been loaded first.
        /// </summary>
        protected ReportSourceFolders _SourceFolders;

        



        /// <summary>

        /// Конструктор.

        /// </summary>

        public OutgoingLettersForm()

            : base()

        {

            InitializeComponent();

            // Runs after InitializeComponent so the font is applied to controls that already
            // exist.
            FontApplier.ApplyFont(this);

        }



        /// <summary>
        /// The selection stays in _SourceFolders.SelectedFolders, which the report-generation
        /// handler later passes to Generate.
        /// </summary>
        private void _ActionSelectFolders_Perform()

        {

            _SourceFolders.SelectFolders(this.ObjectHolder.Session);

        }



        /// <summary>

        /// Gets a unique name of Form (class) used to save user desktop data.

        /// </summary>

        protected override string FormUniqueName

        {

            get { return UniqueName; }

        }



        /// <summary>

        /// Loads the control's initial values.

        /// </summary>

        protected override void _LoadControlsValues()

        {
            // A new instance on every load discards any folders picked before.
            _SourceFolders = new ReportSourceFolders(this);

            // Any failure to get the department interface is swallowed, leaving SelectedFolders as
            // ReportSourceFolders set it; if that is empty, Generate returns false and the user
            // sees the no-records message.
            try
            {
                // The using block disposes the module interface once the outbox folder id has been
                // read.
                using (var department = (IDepartment)this.ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface(
                    "EDMS", typeof(IDepartment).ToString()))
                {
                    _SourceFolders.SelectedFolders = new DS.OID[] { department.OutboxFolder };
                }
            }
            catch 
            { }

            // On 17 March the range becomes 1 March 00:00:00 through 17 March 23:59:59, covering
            // the month so far including all of today.
            _DateTimePickerStart.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0);
            _DateTimePickerEnd.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
        }



        /// <summary>

        /// Refreshes the initial values of the controls.

        /// </summary>

        protected override void _InitialValuesRefresh()

        {

        }



        /// <summary>

        /// Setups initial values of the controls.

        /// </summary>

        protected override void _InitialValuesSave()

        {

        }



        /// <summary>

        /// Advises the controls events.

        /// </summary>

        protected override void _AdviseControlEvents()

        {

        }



        /// <summary>

        /// Unadvises the controls events.

        /// </summary>

        protected override void _UnadviseControlEvents()

        {

        }



        /// <summary>

        /// Validates the controls on FormControlState.KeepOnShutDownEvent event and

        /// define whether the form will be closed.

        /// </summary>

        /// <param name="shutDown">A value indicating whether the form is going to be closed.</param>

        /// <returns><c>true</c> if done; otherwise, <c>false</c>.</returns>

        protected override bool _ValidateForm(bool shutDown)

        {

            // Always true, so this form never blocks closing.
            return true;

        }



        #region Windows Form Designer generated code
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        /// <summary>
        /// The two ReportDataSource names must match the dataset names the RDLC expects; the
        /// binding sources start as types only, giving the schema, and get real objects after a
        /// successful generation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutgoingLettersForm));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._GroupBoxPeriod = new System.Windows.Forms.GroupBox();
            this._DateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this._DateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this._LabelEndPeriod = new System.Windows.Forms.Label();
            this._LabelStartPeriod = new System.Windows.Forms.Label();
            this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.OutgoingLetterBindingSource_Documents = new System.Windows.Forms.BindingSource(this.components);
            this.OutgoingLetterBindingSource_Report = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._GroupBoxPeriod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OutgoingLetterBindingSource_Documents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutgoingLetterBindingSource_Report)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.AccessibleDescription = null;
            this.splitContainer1.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BackgroundImage = null;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Font = null;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AccessibleDescription = null;
            this.splitContainer1.Panel1.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.BackgroundImage = null;
            this.splitContainer1.Panel1.Controls.Add(this._GroupBoxPeriod);
            this.splitContainer1.Panel1.Font = null;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AccessibleDescription = null;
            this.splitContainer1.Panel2.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.BackgroundImage = null;
            this.splitContainer1.Panel2.Controls.Add(this._ReportViewer);
            this.splitContainer1.Panel2.Font = null;
            // 
            // _GroupBoxPeriod
            // 
            this._GroupBoxPeriod.AccessibleDescription = null;
            this._GroupBoxPeriod.AccessibleName = null;
            resources.ApplyResources(this._GroupBoxPeriod, "_GroupBoxPeriod");
            this._GroupBoxPeriod.BackgroundImage = null;
            this._GroupBoxPeriod.Controls.Add(this._DateTimePickerEnd);
            this._GroupBoxPeriod.Controls.Add(this._DateTimePickerStart);
            this._GroupBoxPeriod.Controls.Add(this._LabelEndPeriod);
            this._GroupBoxPeriod.Controls.Add(this._LabelStartPeriod);
            this._GroupBoxPeriod.Font = null;
            this._GroupBoxPeriod.Name = "_GroupBoxPeriod";
            this._GroupBoxPeriod.TabStop = false;
            // 
            // _DateTimePickerEnd
            // 
            this._DateTimePickerEnd.AccessibleDescription = null;
            this._DateTimePickerEnd.AccessibleName = null;
            resources.ApplyResources(this._DateTimePickerEnd, "_DateTimePickerEnd");
            this._DateTimePickerEnd.BackgroundImage = null;
            this._DateTimePickerEnd.CalendarFont = null;
            this._DateTimePickerEnd.CustomFormat = null;
            this._DateTimePickerEnd.Font = null;
            this._DateTimePickerEnd.Name = "_DateTimePickerEnd";
            // 
            // _DateTimePickerStart
            // 
            this._DateTimePickerStart.AccessibleDescription = null;
            this._DateTimePickerStart.AccessibleName = null;
            resources.ApplyResources(this._DateTimePickerStart, "_DateTimePickerStart");
            this._DateTimePickerStart.BackgroundImage = null;
            this._DateTimePickerStart.CalendarFont = null;
            this._DateTimePickerStart.CustomFormat = null;
            this._DateTimePickerStart.Font = null;
            this._DateTimePickerStart.Name = "_DateTimePickerStart";
            // 
            // _LabelEndPeriod
            // 
            this._LabelEndPeriod.AccessibleDescription = null;
            this._LabelEndPeriod.AccessibleName = null;
            resources.ApplyResources(this._LabelEndPeriod, "_LabelEndPeriod");
            this._LabelEndPeriod.Font = null;
            this._LabelEndPeriod.Name = "_LabelEndPeriod";
            // 
            // _LabelStartPeriod
            // 
            this._LabelStartPeriod.AccessibleDescription = null;
            this._LabelStartPeriod.AccessibleName = null;
            resources.ApplyResources(this._LabelStartPeriod, "_LabelStartPeriod");
            this._LabelStartPeriod.Font = null;
            this._LabelStartPeriod.Name = "_LabelStartPeriod";
            // 
            // _ReportViewer
            // 
            this._ReportViewer.AccessibleDescription = null;
            this._ReportViewer.AccessibleName = null;
            resources.ApplyResources(this._ReportViewer, "_ReportViewer");
            this._ReportViewer.BackgroundImage = null;
            this._ReportViewer.Font = null;
            reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_OutgoingLetters_OutgoingLetter";
            reportDataSource1.Value = this.OutgoingLetterBindingSource_Documents;
            reportDataSource2.Name = "Dravodor_JalmeZo_EDMS_Reporting_OutgoingLetters_OutgoingLettersReport";
            reportDataSource2.Value = this.OutgoingLetterBindingSource_Report;
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource2);
            this._ReportViewer.Name = "_ReportViewer";
            // 
            // OutgoingLetterBindingSource_Documents
            // 
            this.OutgoingLetterBindingSource_Documents.DataSource = typeof(Dravodor.JalmeZo.EDMS.Reporting.Plugin.OutgoingLetters.OutgoingLetter);
            // 
            // OutgoingLetterBindingSource_Report
            // 
            this.OutgoingLetterBindingSource_Report.DataSource = typeof(Dravodor.JalmeZo.EDMS.Reporting.Plugin.OutgoingLetters.OutgoingLettersReport);
            // 
            // OutgoingLettersForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.splitContainer1);
            this.Font = null;
            this.Name = "OutgoingLettersForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this._GroupBoxPeriod.ResumeLayout(false);
            this._GroupBoxPeriod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OutgoingLetterBindingSource_Documents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutgoingLetterBindingSource_Report)).EndInit();
            this.ResumeLayout(false);

        }



        #region Local Action handlers

        /// <summary>
        /// Each early exit shows a warning instead of throwing: no RDLC attribute, no matching
        /// attachment, or no records found.
        /// </summary>
        private void _ActionGenerateReport_Perform()
        {
            try
            {

                // For an object that is not saved yet nothing happens and no message is shown.
                if (!ObjectHolder.IsNew)
                {
                    IJalmeZoSession session = this.ObjectHolder.Session;

                    //  получаем файл ркдлс для отчета
                    IObjectPropertyHolder rdlcFileHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.OutgoingLetters.Category.Attributes.RdlcFileForReport.Tag];

                    if (!rdlcFileHolder.Exists) MessageBox.Show(
                        Resource.RDLCFileNotSpecified,
                        Resource.OutgoingLettersForm_Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    else
                    {
                        // The name is matched exactly (relopEQ) against FileName among the current
                        // object's AttachedFiles children.
                        string rdlcFileName = rdlcFileHolder.StringValue;

                        //  ищем этот файл в настройках отчетов
                        DS.TableRestriction findRestiction = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                            DS.resAND.ConstVal,
                            new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] 
                            {   new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(
                                    AttachedFile.Attributes.FileName.Tag,
                                    rdlcFileName, 
                                    DS.relopEQ.ConstVal)
                            }).GetTableRestriction();

                        DS.OID[] findedRdlcOid = session.ObjectDataManager.GetChildren(
                            new DS.OID[] { ObjectHolder.Id },
                            new TPropertyTag[] { Document.Attributes.AttachedFiles.Tag },
                            findRestiction,
                            true,
                            true);

                        // The {0} placeholder in RDLCFileNotFound receives the requested file
                        // name.
                        if (findedRdlcOid == null || findedRdlcOid.Length == 0) MessageBox.Show(
                            string.Format(Resource.RDLCFileNotFound, rdlcFileName),
                            Resource.OutgoingLettersForm_Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        else
                        {
                            //  берем первый попавшийся
                            DS.OID rdlcFileOID = findedRdlcOid[0];
                            // The wait cursor stays on through stream reading, data collection and
                            // rendering, and is restored when the using block exits, also on an
                            // exception.
                            using (new SystemWaitCursor())
                            {
                                using (IObjectHolder holder = session.OpenObject(rdlcFileOID))
                                {
                                    // The attachment's binary data is opened read-only; the
                                    // definition has to be loaded before RefreshReport renders it.
                                    using (System.IO.Stream rdlcFileStream = holder[Attachment.PR_ATTACH_DATA_BIN].OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true))
                                    {
                                        _ReportViewer.LocalReport.LoadReportDefinition(rdlcFileStream);

                                        OutgoingLettersReport report = new OutgoingLettersReport();

                                        // Generate returns false when no folders are selected or
                                        // no documents fall in the range.
                                        if (!report.Generate(
                                            this.ObjectHolder.Session,
                                            _DateTimePickerStart.Value,
                                            _DateTimePickerEnd.Value,
                                            _SourceFolders.SelectedFolders))
                                        {
                                            MessageBox.Show(this, Plugin.Resource.NoFindedRecords, this.Text,
                                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            // Clearing stops an earlier report from staying on
                                            // screen under the new settings; the return leaves the
                                            // using blocks, which dispose the stream and holder.
                                            _ReportViewer.Clear();
                                            return;
                                        }
                                        else
                                        {
                                            // The report object feeds single-value fields such as
                                            // the period dates, and its Documents list feeds the
                                            // row dataset.
                                            OutgoingLetterBindingSource_Report.DataSource = report;
                                            OutgoingLetterBindingSource_Documents.DataSource = report.Documents;
                                        }

                                        _ReportViewer.RefreshReport();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception along the way, including from the server calls, ends up in the
                // error dialog titled with the form's display name and is not rethrown.
                ExceptionForm.ShowException(e, this.DisplayName);
            }
        }
        #endregion Local Action handlers

        #region IBaseActionsForm Client



        /// <summary>

        /// Performs an action.

        /// </summary>

        /// <param name="actionUniqueName">An action unique name.</param>

        public override void ActionPerform(string actionUniqueName)

        {

            // The base class handles its own standard actions first; names that match neither
            // constant below do nothing more here.
            base.ActionPerform(actionUniqueName);



            if (actionUniqueName == ActionGenerateReportName)

            {

                this._ActionGenerateReport_Perform();

                return; // Action has performed!

            }                
            if (actionUniqueName == ActionSelectFoldersName)
            {

                this._ActionSelectFolders_Perform();

                return; // Action has performed!

            }

        }



        #endregion IBaseActionsForm Client

        private Microsoft.Reporting.WinForms.ReportViewer _ReportViewer;

        private SplitContainer splitContainer1;

        private GroupBox _GroupBoxPeriod;

        private Label _LabelEndPeriod;

        private Label _LabelStartPeriod;

        private DateTimePicker _DateTimePickerEnd;

        private DateTimePicker _DateTimePickerStart;

        /// <summary>
        /// Bound to the OutgoingLetter row list; the other source holds the OutgoingLettersReport
        /// itself.
        /// </summary>
        private BindingSource OutgoingLetterBindingSource_Documents;

        private BindingSource OutgoingLetterBindingSource_Report;

    }

}
