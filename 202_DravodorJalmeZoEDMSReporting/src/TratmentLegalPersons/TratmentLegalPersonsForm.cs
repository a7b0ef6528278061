/*
 * Builds a reporting form that lists incoming letters which are not closed and have active,
 * non-reported execution tasks. The report comes in three kinds: reminders of tasks due within a
 * chosen number of days, overdue tasks, and overdue tasks grouped by executor. On activation the
 * form loads the message's attachments and fills the report-type combo from three template file
 * names held on the form's object. Choosing a type sets the report type and the matching
 * attachment that both actions share. Both actions call GenerateDocumentFields, which queries the
 * inbox folder with a restriction from _GetRestriction and then filters each letter's tasks again
 * in memory. Generate shows the rows in a local ReportViewer loaded from an RDLC attachment, while
 * Export fills a Word template copied to a temporary folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.EDMS.Reporting.Components;
using Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.TratementLegalPersonsReminder;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl;
using Dravodor.JalmeZo.ObjectModel.Data;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;

namespace Dravodor.JalmeZo.EDMS.Reporting.TratmentLegalPersons
{
    public class TratmentLegalPersonsForm : BasePropertiesControl, ITratmentLegalPersonsForm
    {

        /// <summary>
        /// Returned by FormUniqueName, so every instance of the form reports the same identifier:
        /// the class's full type name.
        /// </summary>
        public static string UniqueName = typeof(TratmentLegalPersonsForm).FullName;

        /// <summary>
        /// The three report-type combo entries, built in _FillComboBoxes from file names stored on
        /// the form's object; they stay null when the matching property is missing, and then none
        /// of them is added to the combo.
        /// </summary>
        private ComboItemVSFileName _ComboItemReminder = null;
        private ComboItemVSFileName _ComboItemOverdueWithGroup = null;
        private ComboItemVSFileName _ComboItemOverdueWithoutGroup = null;

        /// <summary>
        /// These strings are used as property keys on ObjectHolder to read the template file name
        /// for each report type; changing them changes which stored property is read.
        /// </summary>
        private const string _UniqueNameReminder = "Template file for reminders report";
        private const string _UniqueNameOvedueWithGroup = "Template file for overdue with group report";
        private const string _UniqueNameOverdueWithoutGroup = "Template file for overdue without group report";

        /// <summary>
        /// Attachment holders of the message, queried once on activation from _AttachmentContainer;
        /// null when the container or the query returned nothing, in which case export refuses to
        /// run.
        /// </summary>
        private IObjectHolder[] _AttachmentList = null;

        /// <summary>
        /// Index into _AttachmentList of the attachment whose long file name equals the selected
        /// combo item's file name; -1 means no attachment matched, and export checks this before
        /// using it.
        /// </summary>
        private int _SelectedHolder = -1;

        /// <summary>
        /// Upper bound for reminder deadlines, set only by _GetRestriction in reminder mode and
        /// read again by the in-memory task filter, so it must be computed before the task loop
        /// runs.
        /// </summary>
        private DateTime _DeadlineDate;

        /// <summary>
        /// Current report kind, changed only by the type combo's selection handler; it stays
        /// Unspecified when the combo was never filled, which makes _GetRestriction return null.
        /// </summary>
        private ReportType _ReportType = ReportType.Unspecified;

        /// <summary>
        /// Kept open for the form's lifetime because _AttachmentList is queried from it, and
        /// disposed in Shutdown rather than in Dispose.
        /// </summary>
        private IObjectContainer _AttachmentContainer = null;

        private System.Windows.Forms.GroupBox _GroupBoxReportingPeriod;
        private System.Windows.Forms.Label _LabelEndOfPeriod;
        private System.Windows.Forms.Label _LabelBeginOfPeriod;
        private System.Windows.Forms.DateTimePicker _DateTimePickerEndOfPeriod;
        private System.Windows.Forms.DateTimePicker _DateTimePickerBeginOfPeriod;
        private System.Windows.Forms.Label _LabelDeadlineReminders;
        private System.Windows.Forms.ComboBox _ComboBoxDeadlineReminders;
        private DepartmentControl _DepartmentControl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox _ComboBoxTratmentType;
        private System.Windows.Forms.Label _LabelTratmentType;
        private Progress _ProgressBar;
        /// <summary>
        /// The two toolbar actions are created with the form and wired to their handlers in
        /// InitializeActionsButtons.
        /// </summary>
        private Dravodor.FUIS.Action _ActionExportToWord = new Dravodor.FUIS.Action();
        private Dravodor.FUIS.Action _ActionGenerateReport = new Dravodor.FUIS.Action();
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Microsoft.Reporting.WinForms.ReportViewer _ReportViewer;
        /// <summary>
        /// Binding sources handed to the report viewer as named data sources; Generate points them
        /// at a fresh ControlReport and its ControlInformations list on each run.
        /// </summary>
        private BindingSource ControlInformationBindingSource;
        private BindingSource ControlReportBindingSource;



        public TratmentLegalPersonsForm()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// The order matters: the selection handler is attached before the combo is filled, so
        /// setting SelectedIndex to 0 in _FillComboBoxes already runs it. Attachments are loaded
        /// before that, so the handler can match a file name and set _SelectedHolder.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _AdviseOnEvents();

            _FindAttachmentList();

            _FillComboBoxes();
            _LoadDepartmentControl();
            // The period starts by default on the first day of the current month at midnight; the
            // end picker keeps its designer default.
            _DateTimePickerBeginOfPeriod.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

        }

        /// <summary>
        /// Detaches the selection handler and releases the attachment container opened on
        /// activation; the holders in _AttachmentList are not used after this.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            _UnadviseOnEvents();

            if (_AttachmentContainer != null)
            {
                _AttachmentContainer.Dispose();
            }
        }

        /// <summary>
        /// Both custom actions are appended to the action manager before the base call runs.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            _ActionExportToWord.Description = Resource.ActionExportToWord_Description;
            _ActionExportToWord.Name = "_ActionExportToWord_ParamsForm";
            _ActionExportToWord.Text = Resource.ActionExportToWord_Text;
            _ActionExportToWord.Image = Resource.ActionExportToWord_Image;
            _ActionExportToWord.Perform += _ActionExportToWord_Perform;
            _ActionManager.AppendAction(_ActionExportToWord);

            _ActionGenerateReport.Description = Resource.ActionGenerateReport_Description;
            _ActionGenerateReport.Name = "_ActionGenerateReport_ParamsForm";
            _ActionGenerateReport.Text = Resource.ActionGenerateReport_Description;
            _ActionGenerateReport.Image = ReportOnControl.Resource.document_gear;
            _ActionGenerateReport.Perform += _ActionGenerateReport_Perform;
            _ActionManager.AppendAction(_ActionGenerateReport);

            base.InitializeActionsButtons();
        }

        /// <summary>
        /// The standard delete-object action is hidden on this form.
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                return new string[]
                {
                    StandardActionNames.ActionDeleteObject
                };
            }
        }

        private void _AdviseOnEvents()
        {
            _ComboBoxTratmentType.SelectedIndexChanged += new EventHandler(_ComboBoxTratmentType_SelectedIndexChanged);
        }

        /// <summary>
        /// Index 0 is the reminder entry, because _FillComboBoxes adds the reminder item first. The
        /// deadline-days combo is therefore enabled only for reminders.
        /// </summary>
        private void _ComboBoxTratmentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ComboBoxTratmentType.SelectedIndex == 0)
            {
                _ComboBoxDeadlineReminders.Enabled = true;
            }
            else
            {
                _ComboBoxDeadlineReminders.Enabled = false;
            }

            // The report type is taken from the selected item even when no attachment matches. In
            // that case _SelectedHolder stays -1, so only the Word export is blocked.
            ComboItemVSFileName comboItem = _ComboBoxTratmentType.SelectedItem as ComboItemVSFileName;
            if (comboItem != null)
            {
                _ReportType = comboItem.ReportType;
                _SelectedHolder = -1;
                for (int i = 0; _AttachmentList != null && i < _AttachmentList.Length; i++)
                {
                    IObjectPropertyHolder item = _AttachmentList[i][Attachment.PR_ATTACH_LONG_FILENAME];

                    // Matching is exact and case-sensitive against the attachment's long file
                    // name. The first match wins, so duplicate names resolve to the earliest
                    // attachment.
                    if (item != null && item.Exists && String.Equals(comboItem.FileName, item.StringValue))
                    {
                        _ReportType = comboItem.ReportType;
                        _SelectedHolder = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removing a newly created delegate works because delegate equality compares target and
        /// method, so this undoes the subscription made in _AdviseOnEvents.
        /// </summary>
        private void _UnadviseOnEvents()
        {
            _ComboBoxTratmentType.SelectedIndexChanged -= new EventHandler(_ComboBoxTratmentType_SelectedIndexChanged);
        }

        /// <summary>
        /// Both failure paths show the same message and leave _AttachmentList null, so a later
        /// export shows the files-not-found message again instead of failing.
        /// </summary>
        private void _FindAttachmentList()
        {
            _AttachmentContainer = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer();

            if (_AttachmentContainer == null)
            {
                MessageBox.Show(this, Resource.FilesNotFoundString, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // QueryObjects(0, false) is the same call OpenRDLCStream uses to read the whole
                // attachment list.
                _AttachmentList = _AttachmentContainer.QueryObjects(0, false);
                if (_AttachmentList == null)
                {
                    MessageBox.Show(this, Resource.FilesNotFoundString, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// The wait cursor is shown only while the combos are filled, because this runs during
        /// activation.
        /// </summary>
        private void _FillComboBoxes()
        {
            using (SystemWaitCursor wc = new SystemWaitCursor())
            {
                // заполняем _DeadlineRemindersComboBox
                for (int i = 1; i <= 30; i++)
                {
                    _ComboBoxDeadlineReminders.Items.Add(i.ToString());
                }
                // Index 6 selects the entry "7"; _GetRestriction adds SelectedIndex + 1 days, so
                // the default reminder window is 7 days from now.
                _ComboBoxDeadlineReminders.SelectedIndex = 6;

                // заполняем _ComBoBoxTratmentType
                IObjectPropertyHolder item = ObjectHolder[_UniqueNameReminder];
                // Each template is optional on its own, but the next check requires all three
                // before any of them is offered.
                if (item != null && item.Exists)
                {
                    _ComboItemReminder = new ComboItemVSFileName(item.StringValue, Resource.TratementType_Reminder, ReportType.Reminder);
                }

                item = ObjectHolder[_UniqueNameOvedueWithGroup];
                if (item != null && item.Exists)
                {
                    _ComboItemOverdueWithGroup = new ComboItemVSFileName(item.StringValue, Resource.TratmentType_OverdueWithGroup, ReportType.ExpiredWithGroupingByExecutor);
                }

                item = ObjectHolder[_UniqueNameOverdueWithoutGroup];
                if (item != null && item.Exists)
                {
                    _ComboItemOverdueWithoutGroup = new ComboItemVSFileName(item.StringValue, Resource.TratmentType_OverdueWithoutGroup, ReportType.Expired);
                }

                // If any template is missing, the type combo stays empty and no selection event
                // fires. _ReportType then stays Unspecified, and a later Generate ends in
                // _GetRestriction's default branch.
                if(_ComboItemReminder == null || _ComboItemOverdueWithGroup == null || _ComboItemOverdueWithoutGroup == null)
                {
                    MessageBox.Show(this, Resource.FilesNotFoundString, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    _ComboBoxTratmentType.Items.Add(_ComboItemReminder);
                    _ComboBoxTratmentType.Items.Add(_ComboItemOverdueWithGroup);
                    _ComboBoxTratmentType.Items.Add(_ComboItemOverdueWithoutGroup);
                    // Setting the index fires the selection handler, which sets _ReportType to
                    // Reminder and looks up the matching attachment.
                    _ComboBoxTratmentType.SelectedIndex = 0;
                }
            }            
        }

        /// <summary>
        /// The session must be assigned before Refresh so the control can load its tree;
        /// multi-select is switched on here, overriding the designer value of false.
        /// </summary>
        private void _LoadDepartmentControl()
        {
            _DepartmentControl.Session = ObjectHolder.Session;
            _DepartmentControl.MultiSelect = true;
            _DepartmentControl.Refresh();
            _DepartmentControl.LoadComponentSettings();
        }

        /// <summary>
        /// Returns a read stream over the RDLC attachment whose name is stored in the report
        /// subsystem settings: the grouped definition for grouped reports and the plain one
        /// otherwise. Failures throw ApplicationException with an "extended info" entry in Data,
        /// which the Generate handler shows. A separate attachment container is opened here, not
        /// _AttachmentContainer.
        /// </summary>
        private Stream OpenRDLCStream()
        {
            using (IObjectContainer handler = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
            {
                // Only the long file name is fetched, because it is the one attribute compared
                // while searching.
                handler.ReSetFetchedAttributes(new DS.TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });
                IObjectHolder[] attachments = handler.QueryObjects(0, false);

                IObjectHolder existsRDLCFile = null;
                using (IObjectHolder settings = ((ISessionHolder)ObjectHolder).Session.OpenObject(ReportSubsystem_Folder.OID))
                {
                    IObjectPropertyHolder rdlcFileWithGroupHolder = settings[Category.Attributes.RdlcFileWithGroup.Tag];
                    IObjectPropertyHolder rdlcFileWithoutGroupHolder = settings[Category.Attributes.RdlcFileWithoutGroup.Tag];

                    string reportNameWithGroup = string.Empty;
                    string reportNameWithoutGroup = string.Empty;

                    // A missing settings attribute leaves the name empty, which the next two
                    // checks turn into an exception for the report kind in use.
                    if (rdlcFileWithGroupHolder.Exists)
                    {
                        reportNameWithGroup = rdlcFileWithGroupHolder.StringValue;
                    }
                    if (rdlcFileWithoutGroupHolder.Exists)
                    {
                        reportNameWithoutGroup = rdlcFileWithoutGroupHolder.StringValue;
                    }


                    // Only the name needed for the current report kind is required; for example, a
                    // reminder report with an empty grouped name still proceeds.
                    if (string.IsNullOrEmpty(reportNameWithGroup) && TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                    {
                        ApplicationException ex = new ApplicationException(Resource.RdlcFileNotSet);
                        ex.Data["extended info"] = String.Format(Resource.AttrNotSetMessage, OID.ToString(ReportSubsystem_Folder.OID), Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(Category.Attributes.RdlcFileWithGroup.Tag)) + "\t";
                        throw ex;
                    }
                    if (string.IsNullOrEmpty(reportNameWithoutGroup) && TypeOfReport != ReportType.ExpiredWithGroupingByExecutor) 
                    {
                        ApplicationException ex = new ApplicationException(Resource.RdlcFileNotSet);
                        ex.Data["extended info"] = String.Format(Resource.AttrNotSetMessage, OID.ToString(ReportSubsystem_Folder.OID), Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(Category.Attributes.RdlcFileWithoutGroup.Tag)) + "\t";
                        throw ex;
                    }

                    // Comparison here ignores case, unlike the template match in the combo
                    // handler. The first attachment with a matching long file name is chosen, and
                    // attachments without that property are skipped.
                    for (int i = 0; i < attachments.Length; i++)
                    {
                        IObjectPropertyHolder comparableValue = attachments[i][Attachment.PR_ATTACH_LONG_FILENAME];
                        if (comparableValue.Exists)
                        {
                            if (TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                            {
                                if (String.Compare(reportNameWithGroup, comparableValue.StringValue, true) != 0)
                                    continue;

                                existsRDLCFile = attachments[i];
                                break;
                            }
                            else
                            {
                                if (String.Compare(reportNameWithoutGroup, comparableValue.StringValue, true) == 0)
                                {
                                    existsRDLCFile = attachments[i];
                                    break;
                                }
                            }
                        }
                    }

                    // No attachment matched, so the error names the configured file and the
                    // settings attribute that holds it.
                    if (existsRDLCFile == null)
                    {
                        string fileName;
                        if (TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                        {
                            fileName = rdlcFileWithGroupHolder.StringValue;
                        }
                        else
                        {
                            fileName = rdlcFileWithoutGroupHolder.StringValue;
                        }
                        ApplicationException ex = new ApplicationException(String.Format(Resource.MsgFileNotFound, fileName));
                        ex.Data["extended info"] = String.Format(Resource.ExtInfoFileNotFound, OID.ToString(ReportSubsystem_Folder.OID), Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(TypeOfReport == ReportType.ExpiredWithGroupingByExecutor ? Category.Attributes.RdlcFileWithGroup.Tag : Category.Attributes.RdlcFileWithoutGroup.Tag)) + "\t";
                        throw ex;
                    }
                    
                    // The caller owns the returned stream and disposes it through its using block.
                    return existsRDLCFile[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, false);
                }
            }
        }

        /// <summary>
        /// Export flow: validate the period and the chosen template, build the rows, copy the
        /// template into a fresh temporary folder, then let MSWordReportDocumentCreator fill it
        /// while the progress bar is shown.
        /// </summary>
        private void _ActionExportToWord_Perform(object sender, EventArgs e)
        {
            // Compare returns 1 only when the begin date is later than the end date; equal dates
            // pass.
            if (DateTime.Compare(_DateTimePickerBeginOfPeriod.Value, _DateTimePickerEndOfPeriod.Value) == 1)
            {
                MessageBox.Show(this, Resource.DateNotExestString, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Guards both a missing attachment list and a selection that matched no attachment
            // (-1).
            if (_AttachmentList == null || _SelectedHolder < 0 || _SelectedHolder >= _AttachmentList.Length)
            {
                MessageBox.Show(this, Resource.FilesNotFoundString, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            ControlInformation[] docFields = null;
            SortedDictionary<ExecutorDescription, ExecutorData> executor2data = null;

            DS.OID[] actorList = _DepartmentControl.SelectedItems;
            executor2data = GenerateDocumentFields(_ReportType, actorList, out docFields);
            // Both results null means GenerateDocumentFields found nothing or failed early. In
            // grouped mode the dictionary is returned even when empty, so this check passes for
            // it.
            if (docFields == null && executor2data == null)
            {
                MessageBox.Show(this, Resource.NoFindedRecords, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            MSWordReportDocumentCreator.ReportTypeFields docId = MSWordReportDocumentCreator.ReportTypeFields.Unspecified;
            if (_ReportType == ReportType.ExpiredWithGroupingByExecutor)
            {
                docId = MSWordReportDocumentCreator.ReportTypeFields.GroupingReport;
            }
            else
            {
                docId = MSWordReportDocumentCreator.ReportTypeFields.PlainReport;
            }

            // A random directory name under the temp path keeps repeated exports from colliding
            // while the template keeps its own file name inside it.
            string file = System.IO.Path.GetRandomFileName();
            string tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), file);
            DirectoryInfo directory = Directory.CreateDirectory(tempPath);

            // The copy is named after the attachment's PR_ATTACH_FILENAME, while the combo matched
            // on PR_ATTACH_LONG_FILENAME.
            string fileName = System.IO.Path.Combine(directory.FullName, _AttachmentList[_SelectedHolder][Attachment.PR_ATTACH_FILENAME].StringValue);
           
            using (Stream destStream = File.Create(fileName))
            using (Stream sourceStream = _AttachmentList[_SelectedHolder][Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, false))
            {
                // Copies in 64 KB chunks (1024 * 64 = 65536 bytes). Both streams are closed before
                // the Word step opens the file.
                Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(sourceStream, destStream, 1024 * 64);     
            }
            _ProgressBar.Visible = true;
            _ProgressBar.Value = 0;
            MSWordReportDocumentCreator.Run(fileName, docFields, executor2data, _ProgressBar, ObjectHolder.Session, docId);
            _ProgressBar.Visible = false;

        }

        /// <summary>
        /// Builds the rows, copies them into a ControlReport bound to the viewer, and only then
        /// loads the RDLC definition. The second block after the using is reached only when rows
        /// were bound, because every other path returns first.
        /// </summary>
        private void _ActionGenerateReport_Perform(object sender, EventArgs e)
        {

            using (SystemWaitCursor wc = new SystemWaitCursor())
            {
                // Uses the public properties, which read the same pickers and report type that the
                // Word export reads directly.
                if (DateTime.Compare(DateBeginOfPeriod, DateEndOfPeriod) == 1)
                {
                    MessageBox.Show(this, Resource.DateNotExestString, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                ControlInformation[] docFields;
                SortedDictionary<ExecutorDescription, ExecutorData> executor2data = GenerateDocumentFields(TypeOfReport, SelectedExecutors, out docFields);
                // With no rows the viewer is cleared, so an earlier report is not left on screen.
                if (executor2data == null && docFields == null)
                {
                    MessageBox.Show(this, Resource.NoFindedRecords, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    _ReportViewer.Clear();
                    return;
                }
                else
                {
                    ControlReport controlReport = new ControlReport();

                    // Plain modes fill docFields and leave the dictionary null. Grouped mode does
                    // the opposite, so exactly one branch has data.
                    if (docFields != null)
                    {
                        for (int i = 0; i < docFields.Length; i++)
                        {
                            ControlInformation information = new ControlInformation();
                            information.NumberInfo = docFields[i].NumberInfo;
                            information.DateIncomingInfo = docFields[i].DateIncomingInfo;
                            information.ContentInfo = docFields[i].ContentInfo;
                            information.KorrespondentInfo = docFields[i].KorrespondentInfo;
                            information.ExecutorInfo = docFields[i].ExecutorInfo;
                            information.DateExecutionInfo = docFields[i].DateExecutionInfo;
                            information.ResolutionInfo = docFields[i].ResolutionInfo;
                            controlReport.ControlInformations.Add(information);
                        }
                    }
                    else
                    {
                        // The dictionary is ordered by its comparer, so grouped rows appear
                        // executor by executor, each carrying the executor name from its key.
                        foreach (KeyValuePair<ExecutorDescription, ExecutorData> kvp in executor2data)
                        {
                            for (int i = 0; i < kvp.Value.List.Count; i++)
                            {
                                ControlInformation information = new ControlInformation();
                                information.NumberInfo = kvp.Value.List[i].NumberInfo;
                                information.DateIncomingInfo = kvp.Value.List[i].DateIncomingInfo;
                                information.ContentInfo = kvp.Value.List[i].ContentInfo;
                                information.KorrespondentInfo = kvp.Value.List[i].KorrespondentInfo;
                                information.DateExecutionInfo = kvp.Value.List[i].DateExecutionInfo;
                                information.ResolutionInfo = kvp.Value.List[i].ResolutionInfo;
                                information.ExecutorInfo = kvp.Key.DisplayName;
                                controlReport.ControlInformations.Add(information);
                            }
                        }
                    }
                    // The viewer is reset before the two named data sources are added again; the
                    // names must match the data set names expected by the RDLC definition.
                    _ReportViewer.Reset();
                    _ReportViewer.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;

                    Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
                    Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
                    reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlInformation";
                    reportDataSource1.Value = this.ControlInformationBindingSource;
                    reportDataSource2.Name = "Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlReport";
                    reportDataSource2.Value = this.ControlReportBindingSource;
                    this._ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
                    this._ReportViewer.LocalReport.DataSources.Add(reportDataSource2);

                    // The binding sources are pointed at the new data after being registered with
                    // the viewer, so the report reads this run's rows.
                    ControlReportBindingSource.DataSource = controlReport;
                    ControlInformationBindingSource.DataSource = controlReport.ControlInformations;

                    
                }
            }
            {
                // Only ApplicationException is caught. That covers the configuration errors
                // OpenRDLCStream throws, whose extended info is placed before the full exception
                // text in the error dialog.
                try
                {
                    using (Stream s = OpenRDLCStream())
                    {
                        if (s != null)
                        {
                            _ReportViewer.LocalReport.LoadReportDefinition(s);
                            _ReportViewer.LocalReport.Refresh();
                            _ReportViewer.RefreshReport();
                        }
                    }
                }
                catch (ApplicationException ex)
                {
                    string extendedInfo = string.Empty;
                    if (ex.Data.Contains("extended info"))
                    {
                        extendedInfo += (string)ex.Data["extended info"];                        
                    }
                    extendedInfo += ex.ToString();

                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, extendedInfo, Resource.TratmentLegalPersonsForm_Name);
                }
            }
        }

        /// <summary>
        /// Returns rows for one report kind. In grouped mode it returns a dictionary from executor
        /// to that executor's rows and sets docFields to null. In the other modes it returns null
        /// and puts the rows in docFields, or null when none qualify. Early returns with both null
        /// happen when the inbox folder cannot be resolved, the restriction cannot be built, or no
        /// letters match. A non-empty selectedActors keeps only tasks whose executor is in the
        /// list.
        /// </summary>
        public SortedDictionary<ExecutorDescription, ExecutorData> GenerateDocumentFields(ReportType mode, DS.OID[] selectedActors, out ControlInformation[] docFields)
        {
            string number, dateIncoming, contenInfo, korrespondent, executor, resolution, dateExecution;
            bool insert = false, include = true;

            List<ControlInformation> controlInformations = new List<ControlInformation>();
            // A lookup from employee OID to display name, built from the children of a fixed
            // object under the Employees attribute. It is used only for executor names in grouped
            // mode with an executor filter.
            Dictionary<DS.OID, string> actorId2DisplayName = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);
            DS.OID[] actors = this.ObjectHolder.Session.ObjectDataManager.GetChildren(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000BDA8D091A0AD462B8264065C6FFB760A"), Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.Attributes.Employees.Tag);
            string[] actorDisplayNames = this.ObjectHolder.Session.ObjectDataManager.GetObjectDisplayNames(actors);
            // The two arrays are paired by position, so the display names must come back in the
            // same order as the OIDs.
            for (int i = 0; i < actors.Length; i++ )
            {
                actorId2DisplayName[actors[i]] = actorDisplayNames[i];
            }

            docFields = null;
            SortedDictionary<ExecutorDescription, ExecutorData> executor2data = null;

            // определить папку с входящими документами
            DS.OID inboxFolderID;
            // Any failure while resolving the department interface is treated as the user not
            // being an employee, shown as a message, and ends with a null result.
            try
            {
                using (InterfaceHolder<IDepartment> session = new InterfaceHolder<IDepartment>(this.ObjectHolder.Session, "EDMS", typeof(IDepartment).ToString()))
                {
                    inboxFolderID = session.Interface.InboxFolder;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resource.ObjectIsNotAnEmployerString, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }

            // формирование ограничения
            TableRestrictionHelper inboxLetterTableRestriction = _GetRestriction(mode);
            if (inboxLetterTableRestriction == null)
            {
                return null;
            }

            IObjectDataManager dm = this.ObjectHolder.Session.ObjectDataManager;

            // получить все документы с выполнением
            DS.OID[] incomingLetters = dm.GetChildren(new DS.OID[] { inboxFolderID }, new DS.TPropertyTag[] { Folder.Attributes.Documents.Tag },
                inboxLetterTableRestriction, true 
                , true 
                );

            // Letters already satisfy the restriction on category, period, open state and task
            // deadlines; the loop below repeats the deadline checks task by task.
            if (incomingLetters.Length <= 0)
                return null;

            // загрузить информацию про необходимые атрибуты всех документов с выполнением
            DS.ObjectProperty[][] documentFields =  this.ObjectHolder.Session.ObjectDataManager.GetProperties(incomingLetters, 
                PropertyTags.CitizensRequests_Request.PR_REGNUMBER,
                PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, 
                PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_CONTENT,
                PropertyTags.CitizensRequests_Request.EDMS_FIELD_KORRESPONDENT,
                PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_EXECUTION);

            // Each row of documentFields holds the five requested properties in request order: 0
            // registration number, 1 creation date, 2 content, 3 correspondent, 4 execution task
            // list.
            int countLetters = documentFields.Length;

            if (countLetters <= 0)
                return null;

            // The dictionary exists only in grouped mode, and later code adds to it only in that
            // mode.
            if (mode == ReportType.ExpiredWithGroupingByExecutor)
            {
                executor2data = new SortedDictionary<ExecutorDescription, ExecutorData>(new Comparer());
            }

            _ProgressBar.Visible = true;
            _ProgressBar.Maximum = countLetters;

            // Per-letter state is reset here. insert records whether any task of this letter
            // produced a row, and include records whether the last examined task passed the
            // filters.
            for (int i = 0; i < countLetters; i++)
            {
                number = string.Empty;
                contenInfo = string.Empty;
                korrespondent = string.Empty;
                dateIncoming = string.Empty;
                executor = string.Empty;
                resolution = string.Empty;
                dateExecution = string.Empty;
                insert = false;
                include = true;

                ControlInformation information = null;

                // The bar runs from 0 to countLetters - 1, so it never reaches its maximum before
                // being hidden.
                _ProgressBar.Value = i;

                // получить рег. номер
                if (documentFields[i][0].Value.Discriminator == DS_LIB.Discriminators.STR)
                {
                    number = documentFields[i][0].Value.GetstrVal();
                }
                else
                {
                    number = string.Empty;
                }
                // получить дату регистрации
                if (documentFields[i][1].Value.Discriminator == DS_LIB.Discriminators.TIME)
                {
                    // The registration date is read as a file time and shown in local time as a
                    // short date string.
                    DateTime d = DateTime.FromFileTime(documentFields[i][1].Value.GettVal());
                    dateIncoming = d.ToShortDateString();
                }
                else
                {
                    dateIncoming = string.Empty;
                }
                // получить содержание
                if (documentFields[i][2].Value.Discriminator == DS_LIB.Discriminators.STR)
                {
                    contenInfo = documentFields[i][2].Value.GetstrVal();
                }
                else
                {
                    contenInfo = string.Empty;
                }
                //  получить корреспондента
                if (documentFields[i][3].Value.Discriminator == DS_LIB.Discriminators.OID)
                {
                    DS.OID korespondentOID = documentFields[i][3].Value.GetoidVal();
                    if (!OID.IsEmptyOrUnspecified(korespondentOID))
                    {
                        // Empty or unspecified correspondent OIDs are not looked up and give an
                        // empty name.
                        korrespondent = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(korespondentOID);
                    }
                    else
                    {
                        korrespondent = string.Empty;
                    }
                }
                else
                {
                    korrespondent = string.Empty;
                }

                // получить задания
                DS.OID[] controlTypes;
                // Any non-VOID value is read as a multi-valued OID list of tasks; VOID means the
                // letter has no execution tasks.
                if (documentFields[i][4].Value.Discriminator != DS_LIB.Discriminators.VOID)
                {
                    controlTypes = documentFields[i][4].Value.GetMVoidVal();                    
                }
                else
                {
                    controlTypes = null;
                }
                // обработка заданий
                if (controlTypes != null)
                {                    
                    // Each task row holds, by position: 0 executor, 1 deadline, 2 content used as
                    // the resolution, 3 document type, 4 report date, 5 real finish date.
                    DS.ObjectProperty[][] taskFields = ObjectHolder.Session.ObjectDataManager.GetProperties(controlTypes, 
                        PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR, 
                        PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, 
                        PropertyTags.CA_Agreement.EDMS_FIELD_DOCUMENT_CONTENT, 
                        PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
                        PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                        PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL);

                    int countTask = taskFields.Length;
                    
                    for (int j = 0; j < countTask; j++)
                    {
                        // The task fields are reset for each task, so a skipped task leaves empty
                        // values behind.
                        dateExecution = string.Empty;
                        resolution = string.Empty;
                        executor = string.Empty;
                        include = true;
                        if (taskFields[j][3].Value.Discriminator == DS_LIB.Discriminators.OID)
                        {
                            DS.OID taskType = taskFields[j][3].Value.GetoidVal();
                            // Examination tasks never produce a row.
                            if(OID.Equals(taskType, Task.TaskType.Examination))
                            {
                                include = false;
                                continue;
                            }
                        }
                        // A task is skipped when the returned value in position 4 or 5 carries its
                        // own tag, that is, when a report date or a real finish date came back for
                        // it.
                        if (PropertyTag.Equals(taskFields[j][4].PropertyTag, PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE) ||
                            PropertyTag.Equals(taskFields[j][5].PropertyTag, PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL))
                        {
                            include = false;
                            continue;
                        }
                        // A task without a deadline value passes with an empty execution date in
                        // every mode.
                        if (taskFields[j][1].Value.Discriminator == DS_LIB.Discriminators.TIME)
                        {
                            DateTime d = DateTime.FromFileTime(taskFields[j][1].Value.GettVal()).ToLocalTime();
                            switch (mode)
                            {
                                case ReportType.Reminder:
                                    // A reminder keeps tasks whose deadline lies strictly between
                                    // now and _DeadlineDate. For example, with the default 7 days,
                                    // a task due in 3 days is kept and one due in 10 days is
                                    // skipped.
                                    if (DateTime.Compare(d, DateTime.Now) == 1 && DateTime.Compare(this._DeadlineDate, d) == 1)
                                    {
                                        dateExecution = d.ToShortDateString();
                                    }
                                    else
                                    {
                                        include = false;
                                        continue;
                                    }
                                    break;
                                case ReportType.ExpiredWithGroupingByExecutor:
                                case ReportType.Expired:
                                    // Both overdue kinds keep only tasks whose deadline is already
                                    // in the past.
                                    if (DateTime.Compare(DateTime.Now, d) == 1)
                                    {
                                        dateExecution = d.ToShortDateString();
                                    }
                                    else
                                    {
                                        include = false;
                                        continue;                                        
                                    } 
                                    break;
                            }
                        }
                        else
                        {
                           dateExecution = string.Empty;
                        }
                        
                        if (taskFields[j][2].Value.Discriminator == DS_LIB.Discriminators.STR)
                        {
                            resolution = taskFields[j][2].Value.GetstrVal();
                        }
                        else
                        {
                            resolution = string.Empty;
                        }

                        #region dealing with grouping
                        // In grouped mode a row object is prepared for every task that passed the
                        // deadline checks, but it is stored only when an executor is found below.
                        if (mode == ReportType.ExpiredWithGroupingByExecutor)
                        {
                            information = new ControlInformation();
                            information.NumberInfo = number;
                            information.DateIncomingInfo = dateIncoming;
                            information.ContentInfo = contenInfo;
                            information.KorrespondentInfo = korrespondent;
                            information.DateExecutionInfo = dateExecution;
                            information.ResolutionInfo = resolution;
                        }
                        #endregion

                        // получить исполнителя задания
                        if (taskFields[j][0].Value.Discriminator == DS_LIB.Discriminators.OID)
                        {
                            DS.OID executorOID = taskFields[j][0].Value.GetoidVal();
                            if (!OID.IsEmptyOrUnspecified(executorOID))
                            {
                                // если выбраны для фильтрации исполнители:
                                // то включать в отчет только тех, что есть в нашем списке
                                if (selectedActors != null && selectedActors.Length > 0)
                                {
                                    for (int w = 0; w < selectedActors.Length; w++)
                                    {
                                        if (OID.Equals(executorOID, selectedActors[w]))
                                        {
                                            #region dealing with grouping
                                            if (mode == ReportType.ExpiredWithGroupingByExecutor)
                                            { 
                                                string executorName;
                                                // An executor missing from the employee lookup is
                                                // grouped under an empty name, with the OID still
                                                // kept in the key.
                                                if (!actorId2DisplayName.TryGetValue(executorOID, out executorName))
                                                {
                                                    executorName = string.Empty;
                                                }
                                                ExecutorDescription executorDescription = new ExecutorDescription(executorOID, executorName);
                                                        
                                                // Tasks that share an executor description are added
                                                // to the same list, as decided by the dictionary's
                                                // comparer.
                                                _AddValueToDictionary(executor2data, executorDescription, information);                                                
                                            }
                                            #endregion
                                            include = true;
                                            break;
                                        }
                                        else
                                        {
                                            include = false;
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    #region dealing with grouping
                                    if (mode == ReportType.ExpiredWithGroupingByExecutor)
                                    {
                                        // Without a filter, the name is fetched per task from the
                                        // data manager rather than from the employee lookup.
                                        string executorName = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(executorOID);
                                        ExecutorDescription executorDescription = new ExecutorDescription(executorOID, executorName);

                                        _AddValueToDictionary(executor2data, executorDescription, information);
                                    }
                                    #endregion
                                }
                                // Plain modes show the executor name only for tasks that passed
                                // the filter.
                                if (mode != ReportType.ExpiredWithGroupingByExecutor)
                                {
                                    if (include != false)
                                    {
                                        executor = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(executorOID);
                                    }
                                    else
                                    {
                                        executor = string.Empty;
                                    }
                                }
                            }
                            else
                            {
                                executor = string.Empty;
                            }
                        }
                        else
                        { 
                            executor = string.Empty; 
                        }

                        // добавляем информацию о документе
                        if (mode != ReportType.ExpiredWithGroupingByExecutor)
                        {
                            if (include)
                            {
                                ControlInformation informaion = new ControlInformation();
                                informaion.NumberInfo = number;
                                informaion.DateIncomingInfo = dateIncoming;
                                informaion.ContentInfo = contenInfo;
                                informaion.KorrespondentInfo = korrespondent;
                                informaion.ExecutorInfo = executor;
                                informaion.DateExecutionInfo = dateExecution;
                                informaion.ResolutionInfo = resolution;
                                controlInformations.Add(informaion);
                                insert = true;
                            }
                        }
                    }
                }
                // A letter that produced no task row still gets one row when include is true after
                // the loop. That is the case when it had no task list or no tasks were returned.
                // The row carries the letter fields and whatever task fields were last set.
                if (!insert && mode != ReportType.ExpiredWithGroupingByExecutor)
                {
                    if (include)
                    {
                        ControlInformation informaion = new ControlInformation();
                        informaion.NumberInfo = number;
                        informaion.DateIncomingInfo = dateIncoming;
                        informaion.ContentInfo = contenInfo;
                        informaion.KorrespondentInfo = korrespondent;
                        informaion.ExecutorInfo = executor;
                        informaion.DateExecutionInfo = dateExecution;
                        informaion.ResolutionInfo = resolution;
                        controlInformations.Add(informaion);
                    }
                }
            }
            _ProgressBar.Visible = false;

            // An empty list becomes null, which the callers read as no records in plain modes.
            if (controlInformations.Count == 0)
            {
                docFields = null;
            }
            else
            {
                docFields = controlInformations.ToArray();
            }

            return executor2data;
        }

        /// <summary>
        /// Builds the server-side filter for incoming letters. The category must equal the incoming
        /// letter category, and the creation date must lie strictly inside the chosen period. A
        /// closed date must not exist. The execution tasks must match a deadline rule for the
        /// report kind. It returns null, after showing a message, when the report kind is
        /// Unspecified.
        /// </summary>
        private TableRestrictionHelper _GetRestriction(ReportType mode)
        {
            PropertyRestrictionHelper categoryCheckRestriction = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, CA_IncomingLetter.CategoryId, ExRelOp.EQ);
            PropertyRestrictionHelper beginOfPeriodRestriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, _DateTimePickerBeginOfPeriod.Value, ExRelOp.GT);
            PropertyRestrictionHelper endOfPeriodRestriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, _DateTimePickerEndOfPeriod.Value, ExRelOp.LT);
            // The exist test wrapped in an exclude table drops letters that have a closed date;
            // the outer include table makes that a required part of the conjunction.
            ExistRestrictionHelper dateOfDoneIsNullRestrictionHelper = new ExistRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CLOSED);
            TableRestrictionHelper dateOfDoneIsNullTableRestriction = new TableRestrictionHelper(RuleRestriction.RuleResFlags.ExcludeWhenMatching, new IRestrictionHelper[] { dateOfDoneIsNullRestrictionHelper });
            TableRestrictionHelper inboxLetterPrimaryTableRestriction = new TableRestrictionHelper(RuleRestriction.RuleResFlags.IncludeWhenMatching, new IRestrictionHelper[] { dateOfDoneIsNullTableRestriction });
            TableRestrictionHelper tableRestriction;

            SubRestrictionHelper taskSubRestriction = null;

            int controlVariant = -1;

            // The report kind is mapped to 0 for reminder, 1 for grouped overdue, and 2 for plain
            // overdue; any other kind stays -1 and reaches the default branch.
            if (mode == ReportType.Reminder)
            { 
                controlVariant = 0; 
            }
            else if(mode == ReportType.ExpiredWithGroupingByExecutor)
            {
                controlVariant = 1;
            }
            else if (mode == ReportType.Expired)
            {                
                controlVariant = 2;
            }
           

            switch (controlVariant)
            {
                case 0:
                    // Sets the shared deadline used again by GenerateDocumentFields. For example,
                    // with index 6 selected the deadline is now plus 7 days.
                    _DeadlineDate = DateTime.Now.AddDays(_ComboBoxDeadlineReminders.SelectedIndex + 1);

                    PropertyRestrictionHelper VerificationRestrictionCurrentDate = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, DateTime.UtcNow.ToLocalTime(), ExRelOp.GT);
                    PropertyRestrictionHelper VerificationRestrictionDeadlineDate = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, this._DeadlineDate, ExRelOp.LT);
                    // Reminders need a task whose deadline lies after now and before the deadline
                    // date, and which is active and not reported.
                    TableRestrictionHelper restrictReminders = new TableRestrictionHelper(RuleRestriction.RuleResFlags.IncludeWhenMatching, new IRestrictionHelper[] { VerificationRestrictionCurrentDate, VerificationRestrictionDeadlineDate, CommonRestricts.GetRestrictActiveTask(), CommonRestricts.GetRestrictNonReportedTask() });
                    taskSubRestriction = new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_EXECUTION, restrictReminders);
                    break;
                case 1:
                case 2:
                    // Both overdue kinds share one rule: the deadline is before now, and the task
                    // is active and not reported.
                    PropertyRestrictionHelper VerificationRestrictionOverdue = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, DateTime.Now, ExRelOp.LT);
                    TableRestrictionHelper restrictExpired = new TableRestrictionHelper(RuleRestriction.RuleResFlags.IncludeWhenMatching, new IRestrictionHelper[] { VerificationRestrictionOverdue, CommonRestricts.GetRestrictActiveTask(), CommonRestricts.GetRestrictNonReportedTask() });
                    taskSubRestriction = new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_EXECUTION, restrictExpired);
                    break;
                default:
                    MessageBox.Show(this, Resource.NoFindedRecords, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                                       
                    break;
            }

            if (taskSubRestriction == null ) 
            {
                return null;
            }

            // All four parts are combined in one include table, so a letter must satisfy every one
            // of them.
            tableRestriction = new TableRestrictionHelper(RuleRestriction.RuleResFlags.IncludeWhenMatching, new IRestrictionHelper[] { beginOfPeriodRestriction, endOfPeriodRestriction, inboxLetterPrimaryTableRestriction, taskSubRestriction });

            return tableRestriction;
        }

        /// <summary>
        /// Adds a row under the executor key, creating the entry's list on first use. Reassigning
        /// the value stores a newly created entry and leaves an existing one unchanged.
        /// </summary>
        private void _AddValueToDictionary(SortedDictionary<ExecutorDescription, ExecutorData> executor2data, ExecutorDescription executorDescription, ControlInformation controlInformation)
        {
            ExecutorData value;
            if (!executor2data.TryGetValue(executorDescription, out value))
            {
                value = new ExecutorData();
            }
            value.List.Add(controlInformation);
            executor2data[executorDescription] = value;
        }

        /// <summary>
        /// Public entry point for the Word export; it runs the same checks and messages as the
        /// toolbar action.
        /// </summary>
        public void ExportToWord()
        {
            _ActionExportToWord_Perform(new object(), EventArgs.Empty);
        }

        /// <summary>
        /// Reflects the last selection in the type combo, or Unspecified if nothing was ever
        /// selected.
        /// </summary>
        public ReportType TypeOfReport
        {
            get 
            {
                return _ReportType;
            }
        }

        /// <summary>
        /// An empty selection means no executor filter in GenerateDocumentFields.
        /// </summary>
        public DS.OID[] SelectedExecutors
        {
            get 
            {
                return _DepartmentControl.SelectedItems;
            }
        }

        public DateTime DateBeginOfPeriod
        {
            get 
            {
                return _DateTimePickerBeginOfPeriod.Value;
            }
        }

        public DateTime DateEndOfPeriod
        {
            get 
            {
                return _DateTimePickerEndOfPeriod.Value;
            }
        }


        /// <summary>
        /// Disposes only the designer container; the attachment container is released in Shutdown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. The report data sources registered here have null values and are
        /// replaced with bound sources on each Generate after the viewer is reset.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TratmentLegalPersonsForm));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource4 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.ControlInformationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ControlReportBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._GroupBoxReportingPeriod = new System.Windows.Forms.GroupBox();
            this._LabelEndOfPeriod = new System.Windows.Forms.Label();
            this._LabelBeginOfPeriod = new System.Windows.Forms.Label();
            this._DateTimePickerEndOfPeriod = new System.Windows.Forms.DateTimePicker();
            this._DateTimePickerBeginOfPeriod = new System.Windows.Forms.DateTimePicker();
            this._LabelDeadlineReminders = new System.Windows.Forms.Label();
            this._ComboBoxDeadlineReminders = new System.Windows.Forms.ComboBox();
            this._DepartmentControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.DepartmentControl();
            this._ComboBoxTratmentType = new System.Windows.Forms.ComboBox();
            this._LabelTratmentType = new System.Windows.Forms.Label();
            this._ProgressBar = new Dravodor.JalmeZo.EDMS.Reporting.Components.Progress();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this._GroupBoxReportingPeriod.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBoxReportingPeriod
            // 
            this._GroupBoxReportingPeriod.Controls.Add(this._LabelEndOfPeriod);
            this._GroupBoxReportingPeriod.Controls.Add(this._LabelBeginOfPeriod);
            this._GroupBoxReportingPeriod.Controls.Add(this._DateTimePickerEndOfPeriod);
            this._GroupBoxReportingPeriod.Controls.Add(this._DateTimePickerBeginOfPeriod);
            resources.ApplyResources(this._GroupBoxReportingPeriod, "_GroupBoxReportingPeriod");
            this._GroupBoxReportingPeriod.Name = "_GroupBoxReportingPeriod";
            this._GroupBoxReportingPeriod.TabStop = false;
            // 
            // _LabelEndOfPeriod
            // 
            resources.ApplyResources(this._LabelEndOfPeriod, "_LabelEndOfPeriod");
            this._LabelEndOfPeriod.Name = "_LabelEndOfPeriod";
            // 
            // _LabelBeginOfPeriod
            // 
            resources.ApplyResources(this._LabelBeginOfPeriod, "_LabelBeginOfPeriod");
            this._LabelBeginOfPeriod.Name = "_LabelBeginOfPeriod";
            // 
            // _DateTimePickerEndOfPeriod
            // 
            resources.ApplyResources(this._DateTimePickerEndOfPeriod, "_DateTimePickerEndOfPeriod");
            this._DateTimePickerEndOfPeriod.Name = "_DateTimePickerEndOfPeriod";
            // 
            // _DateTimePickerBeginOfPeriod
            // 
            resources.ApplyResources(this._DateTimePickerBeginOfPeriod, "_DateTimePickerBeginOfPeriod");
            this._DateTimePickerBeginOfPeriod.Name = "_DateTimePickerBeginOfPeriod";
            // 
            // _LabelDeadlineReminders
            // 
            resources.ApplyResources(this._LabelDeadlineReminders, "_LabelDeadlineReminders");
            this._LabelDeadlineReminders.Name = "_LabelDeadlineReminders";
            // 
            // _ComboBoxDeadlineReminders
            // 
            resources.ApplyResources(this._ComboBoxDeadlineReminders, "_ComboBoxDeadlineReminders");
            this._ComboBoxDeadlineReminders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxDeadlineReminders.FormattingEnabled = true;
            this._ComboBoxDeadlineReminders.Name = "_ComboBoxDeadlineReminders";
            // 
            // _DepartmentControl
            // 
            this._DepartmentControl.Columns = null;
            this._DepartmentControl.DepartamentSelect = false;
            this._DepartmentControl.DisabledItems = new DS.OID[0];
            this._DepartmentControl.DistributionListsVisiblity = false;
            resources.ApplyResources(this._DepartmentControl, "_DepartmentControl");
            this._DepartmentControl.Filter = false;
            this._DepartmentControl.HideList = false;
            this._DepartmentControl.HideTree = false;
            this._DepartmentControl.MultiSelect = false;
            this._DepartmentControl.Name = "_DepartmentControl";
            this._DepartmentControl.UserOID = ((DS.OID)(resources.GetObject("_DepartmentControl.UserOID")));
            // 
            // _ComboBoxTratmentType
            // 
            resources.ApplyResources(this._ComboBoxTratmentType, "_ComboBoxTratmentType");
            this._ComboBoxTratmentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxTratmentType.FormattingEnabled = true;
            this._ComboBoxTratmentType.Name = "_ComboBoxTratmentType";
            // 
            // _LabelTratmentType
            // 
            resources.ApplyResources(this._LabelTratmentType, "_LabelTratmentType");
            this._LabelTratmentType.Name = "_LabelTratmentType";
            // 
            // _ProgressBar
            // 
            resources.ApplyResources(this._ProgressBar, "_ProgressBar");
            this._ProgressBar.Maximum = 100;
            this._ProgressBar.Name = "_ProgressBar";
            this._ProgressBar.Step = 10;
            this._ProgressBar.Value = 0;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._DepartmentControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._ReportViewer);
            // 
            // _ReportViewer
            // 
            resources.ApplyResources(this._ReportViewer, "_ReportViewer");
            reportDataSource3.Name = "Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlInformation";
            reportDataSource3.Value = null;
            reportDataSource4.Name = "Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlReport";
            reportDataSource4.Value = null;
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource3);
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource4);
            this._ReportViewer.Name = "_ReportViewer";
            // 
            // TratmentLegalPersonsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._ProgressBar);
            this.Controls.Add(this._LabelTratmentType);
            this.Controls.Add(this._ComboBoxTratmentType);
            this.Controls.Add(this._ComboBoxDeadlineReminders);
            this.Controls.Add(this._LabelDeadlineReminders);
            this.Controls.Add(this._GroupBoxReportingPeriod);
            this.Name = "TratmentLegalPersonsForm";
            this._GroupBoxReportingPeriod.ResumeLayout(false);
            this._GroupBoxReportingPeriod.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
    }
}
