/*
 * A WinForms report control that lists controlled tasks whose finish deadline falls in a chosen
 * date range. ActionPerform routes toolbar actions either to selection dialogs, which fill the
 * SelectedDocTypes, SelectedDepartments and SelectedEmployees properties, or to report generation.
 * Generation checks the date range and collects the control folders of the chosen departments. It
 * then asks the server for the folders' documents, restricted by deadline and executor, and hands
 * them to _GenerationTable. That method batch-loads task and linked-document properties, resolves
 * display names, and builds one ControlInformation row per task. _GenerationOfReport then binds
 * the rows to the ReportViewer.
 */
using System;
using String = System.String;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.SelectDocumentTypesForm;
using Dravodor.JalmeZo.ApplicationServer.Converters;

using OID = DS.OID;
using EDMS_Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Controllable_Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;
using ODM_Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using BusinessLogic_Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Microsoft.Reporting.WinForms;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    internal class ReportOnControl : BasePropertiesControl
    {
        /// <summary>
        /// ActionPerform compares the incoming action name to these strings by plain string
        /// equality, so each value must match the name the action is raised with.
        /// </summary>
        public static String ActionGeneratorReportName = "ReportOnControl._ActionGeneratorReport";

        public static String ActionSelectDocTypesName = "ReportOnControl._ActionSelectDocTypes";

        public static String ActionSelectDepartmentsName = "ReportOnControl._ActionSelectDepartments";

        public static String ActionSelectEmployeesName = "ReportOnControl._ActionSelectEmployees";

        private System.ComponentModel.IContainer components;

        private DateTimePicker _DateTimeBegin;

        private DateTimePicker _DateTimeEnd;

        /// <summary>
        /// Shows an error icon next to the end-date picker while the range is invalid; a valid
        /// generation run clears it again.
        /// </summary>
        private System.Windows.Forms.ErrorProvider ErrorDate = new System.Windows.Forms.ErrorProvider();

        public ReportOnControl()
        {
            this.InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get
            {
                return typeof(ReportOnControl).FullName;
            }
        }

        public override Icon FormIcon
        {
            get
            {
                return Resource.ReportControl1;
            }

            set
            {
                // ignore
            }
        }

        /// <summary>
        /// Returns null when no action manager is attached; otherwise the lookup is left to the
        /// manager.
        /// </summary>
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName(String name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Today has a midnight time of day, so both picker values below also carry midnight.
            System.DateTime now = System.DateTime.Today;
            // Sets the default range to the current month. In a 30-day month it runs from day 1 to
            // day 30, as DaysInMonth gives the last day's number.
            _DateTimeBegin.Value = new System.DateTime(now.Year, now.Month, 1);
            int count = System.DateTime.DaysInMonth(now.Year, now.Month);
            _DateTimeEnd.Value = new System.DateTime(now.Year, now.Month, count);
        }

        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            if (ToolStripProvider != null)
            {
                // The result is dereferenced without a null check, so the toolbar's action manager
                // must contain the standard delete action whenever a tool strip provider exists.
                IAction delAction = ToolStripProvider.ActionManager.FindAction(StandardActionNames.ActionDeleteObject);
                delAction.Visible = false;
            }
        }

        private void _ActionGeneratorReport_Perform()
        {
            System.DateTime _begin = _DateTimeBegin.Value;
            System.DateTime _end = _DateTimeEnd.Value;
            // The start must be strictly earlier than the end, so equal dates are rejected as well
            // as reversed ones.
            if (_end <= _begin)
            {
                // A negative padding moves the error icon inward over the picker's own bounds.
                ErrorDate.SetIconPadding(_DateTimeEnd, -30);
                ErrorDate.SetError(_DateTimeEnd, Resource.DiapozonOfDatesIsSetNotRight);
                return;
            }
            // An empty string clears the error set by an earlier invalid attempt.
            ErrorDate.SetError(_DateTimeEnd, String.Empty);

            DS.OID[] _Departments = SelectedDepartments;
            // Departments are required, while employees are optional and only narrow the query
            // when some are selected.
            if (_Departments == null || _Departments.Length == 0)
            {
                MessageBox.Show(Resource.NotSelectedDepartmentsErrorText, Resource.ConstructionOfReport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Used as a set of folder OIDs, with null values. The supplied comparer decides when
            // two OIDs are the same key, so a folder shared by several departments is stored once.
            Dictionary<DS.OID, Object> folders_in_department = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            // Returns one row per department, with the Control and ToControl properties at
            // positions 0 and 1 in the order requested.
            DS.ObjectProperty[][] propertiesDepartment = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(_Departments, new TPropertyTag[] { Controllable_Schema.FoldersInObjects.Control, Controllable_Schema.FoldersInObjects.ToControl });

            for (int i = 0; i < propertiesDepartment.Length; i++)
            {
                // A department contributes folders only when its row carries both requested tags
                // in that order. A row whose property came back under a different tag adds neither
                // folder.
                if (PropertyTag.Equals(propertiesDepartment[i][0].PropertyTag, Controllable_Schema.FoldersInObjects.Control) &&
                    PropertyTag.Equals(propertiesDepartment[i][1].PropertyTag, Controllable_Schema.FoldersInObjects.ToControl))
                {
                    folders_in_department[propertiesDepartment[i][0].Value.GetoidVal()] = null;
                    folders_in_department[propertiesDepartment[i][1].Value.GetoidVal()] = null;
                }
            }

            if (folders_in_department.Count == 0)
            {
                MessageBox.Show(Resource.ThereAreNotControlFoldersInTheChosenDepartments, Resource.ConstructionOfReport, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            OID[] _folders = Sets.GetKeyArray(folders_in_department);
            
            DS.OID[] _employees = SelectedEmployees;
            List<IRestrictionHelper> listRestrictionHelperEmployees = new List<IRestrictionHelper>();
            if (_employees != null && _employees.Length != 0)
            {
                for (int i = 0; i < _employees.Length; i++)
                {
                    // One equality restriction per selected executor; they are combined with OR
                    // below, so a task matches if any selected employee executes it.
                    listRestrictionHelperEmployees.Add(new PropertyRestrictionHelper(EDMS_Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR, _employees[i], DS.relopEQ.ConstVal));
                }
            }

            // Inclusive deadline window: deadline >= begin AND deadline <= end.
            TableRestrictionHelper restrictionDueDate = new TableRestrictionHelper((int)DS.resAND.ConstVal,
                new IRestrictionHelper[] {
                            new PropertyRestrictionHelper(EDMS_Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE , _begin,
                                DS.relopGE.ConstVal),
                            new PropertyRestrictionHelper(EDMS_Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE , _end,
                                DS.relopLE.ConstVal),
                });

            TableRestrictionHelper restrictionEmployee = new TableRestrictionHelper((int)DS.resOR.ConstVal, listRestrictionHelperEmployees.ToArray());

            List<IRestrictionHelper> list = new List<IRestrictionHelper>();
            list.Add(restrictionDueDate);
            list.Add(restrictionEmployee);

            // The final filter is the deadline window AND the executor alternatives.
            TableRestrictionHelper table = new TableRestrictionHelper((int)DS.resAND.ConstVal, list.ToArray());

            // Collects the documents attached to the control folders through the Documents
            // attribute that pass the combined restriction.
            DS.OID[] documents = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(_folders, new TPropertyTag[] { BusinessLogic_Schema.Folder.Attributes.Documents.Tag }, table, true, true);

            _GenerationTable(documents, _begin, _end);
        }

        /// <summary>
        /// Генерация документов отчета для контроля.
        /// </summary>
        /// <param name="documents">Документы для контроля.</param>
        private void _GenerationTable(OID[] documents, System.DateTime begin, System.DateTime end)
        {
            // Clearing the viewer keeps a previous run's report from staying on screen beside the
            // "nothing found" message.
            if (documents.Length == 0)
            {
                MessageBox.Show(this, Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.NoFindedRecords, Resource.FormName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                _ReportViewer.Clear();
                return;
            }

            // Stays null when no document types are chosen, and row building then applies no type
            // filter.
            Dictionary<DS.OID, Object> oid_category = null;
            if (SelectedDocTypes != null && SelectedDocTypes.Length != 0)
            {
                oid_category = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                Sets.FillDictionary(oid_category, SelectedDocTypes);
            }

            IJalmeZoSession session = ((ISessionHolder)ObjectHolder).Session;

            // One row per task. Later code reads columns by position, so this tag order must not
            // change: 0 linked document, 1 executor, 2 deadline, 3 advanced execution date, 4
            // executor report, 5 report date, 6 transfer-of-terms information, 7 planned execution
            // date, 8 correspondent, 9 object category.
            IPropertyValueHolder[][] objs = session.GetObjectsProperties(documents, new TPropertyTag[] 
                { 
                    EDMS_Schema.PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENT, 
                    EDMS_Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR,
                    EDMS_Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, 
                    Controllable_Schema.Controllable.Attributes.AdvancedDateOfExecution.Tag,
                    EDMS_Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT,
                    EDMS_Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                    Controllable_Schema.Controllable.Attributes.InformationAboutTransferenceOfTerms.Tag,
                    Controllable_Schema.Controllable.Attributes.PlannedDateOfExecution.Tag,
                    EDMS_Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT,
                    ODM_Schema.PropertyTags.ObjectCategoryOID
                });

            // Both dictionaries collect distinct OIDs so each linked document and each executor is
            // fetched from the server only once.
            Dictionary<OID, Object> linkedObjects = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            Dictionary<OID, String> supervisoryPersonsToFind = new Dictionary<OID, String>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i][0].Exists)
                {
                    OID linkedObject = objs[i][0].Property.GetoidVal();
                    linkedObjects[linkedObject] = null;
                }
                if (objs[i][1].Exists)
                {
                    OID person = objs[i][1].Property.GetoidVal();
                    supervisoryPersonsToFind[person] = null;
                }
            }

            OID[] supervisoryPersons = Sets.GetKeyArray(supervisoryPersonsToFind);
            // Names come back aligned with supervisoryPersons by index, and the loop writes each
            // one back under its OID.
            string[] supervisoryPersonNames = session.ObjectDataManager.GetObjectDisplayNames(supervisoryPersons);
            for (int i = 0; i < supervisoryPersonNames.Length; i++)
            {
                supervisoryPersonsToFind[supervisoryPersons[i]] = supervisoryPersonNames[i];
            }

            // Rows follow the key order of linkedObjects. Columns: 0 identifier, 1 category, 2
            // registration number, 3 creation date, 4 content, 5 correspondent.
            IPropertyValueHolder[][] holderPropertiesDocument = session.GetObjectsProperties(Sets.GetKeyArray(linkedObjects), 
                new TPropertyTag[]
                { 
                    EDMS_Schema.PropertyTags.Object.Identifier, 
                    EDMS_Schema.PropertyTags.Object.Category,
                    EDMS_Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER,
                    EDMS_Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION, 
                    EDMS_Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT,
                    EDMS_Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT,
                });

            // Collects category OIDs as well as correspondent OIDs, so that a single
            // GetObjectsProperties call resolves display names for both.
            Dictionary<OID, Object> korrespondentsTofind = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < holderPropertiesDocument.Length; i++)
            {
                if (holderPropertiesDocument[i][1].Exists)
                {
                    OID category = holderPropertiesDocument[i][1].Property.GetoidVal();
                    korrespondentsTofind[category] = category;
                }
                if (holderPropertiesDocument[i][5].Exists)
                {
                    OID korrespondent = holderPropertiesDocument[i][5].Property.GetoidVal();
                    korrespondentsTofind[korrespondent] = korrespondent;
                }
            }

            Dictionary<OID, String> displayNamesTofind = new Dictionary<OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            DS.OID[] _korrespondentsTofind = Sets.GetKeyArray(korrespondentsTofind);
            IPropertyValueHolder[][] _displayNamesTofind = session.GetObjectsProperties(_korrespondentsTofind,
                new TPropertyTag[]
                {
                    ODM_Schema.PropertyTags.DisplayName
                });
            // A missing display name is stored as an empty string, so every collected OID has a
            // key and the lookups at the category and correspondent fields below cannot miss.
            for (int i = 0; i < _displayNamesTofind.Length; i++)
            {
                string str = String.Empty;
                if (_displayNamesTofind[i][0].Exists)
                {
                    str = _displayNamesTofind[i][0].Property.GetstrVal();
                }
                displayNamesTofind[_korrespondentsTofind[i]] = str;
            }

            Dictionary<OID, InfoLinkedDocument> displayNames = new Dictionary<OID, InfoLinkedDocument>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Entries are keyed by the OID held in the Identifier property. Row building looks
            // them up by the task's linked-document OID, so a task gets document columns only when
            // those two OIDs match.
            for (int i = 0; i < holderPropertiesDocument.Length; i++)
            {
                InfoLinkedDocument info = new InfoLinkedDocument();
                // Documents without an identifier get no entry, and row building below leaves the
                // document columns empty for a linked document without an entry.
                if (holderPropertiesDocument[i][0].Exists)
                {
                    if (holderPropertiesDocument[i][1].Exists)
                    {
                        info.CategoryName = displayNamesTofind[holderPropertiesDocument[i][1].Property.GetoidVal()];
                    }
                    if (holderPropertiesDocument[i][2].Exists)
                    {
                        info.PR_REGNUMBER = holderPropertiesDocument[i][2].Property.GetstrVal();
                    }
                    if (holderPropertiesDocument[i][3].Exists)
                    {
                        // The stored value is a FILETIME tick count, and FromFileTime converts it
                        // into a local DateTime.
                        info.DateCreation = DateTime.FromFileTime(holderPropertiesDocument[i][3].Property.GettVal()).ToLocalTime();
                    }
                    if (holderPropertiesDocument[i][4].Exists)
                    {
                        info.Content = holderPropertiesDocument[i][4].Property.GetstrVal();
                    }
                    if (holderPropertiesDocument[i][5].Exists)
                    {
                        info.Korrespondent = displayNamesTofind[holderPropertiesDocument[i][5].Property.GetoidVal()];
                    }
                    displayNames[ holderPropertiesDocument[i][0].Property.GetoidVal()] = info;
                }
            }

            FormReport.ControlReport controlReport = new FormReport.ControlReport();
            
            // Every date in the report uses the current culture's short date pattern.
            String format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

            // The header is the HeaderEnd resource with the formatted begin and end dates filled
            // into its placeholders.
            controlReport.HeaderEnd = String.Format(Resource.HeaderEnd, begin.ToString(format), end.ToString(format));

            for (int i = 0; i < objs.Length; i++)
            {
                // Type filter. For a task with a linked document, the document's own category
                // decides, fetched by a separate server call for each row. Otherwise the task's
                // category (column 9) decides. In both cases a row is skipped only when a category
                // exists and is not among those selected; a row with no category is kept.
                if (oid_category != null)
                {
                    if (objs[i][0].Exists)
                    {
                        OID objOIDCategory = objs[i][0].Property.GetoidVal();
                        IPropertyValueHolder[][] propertyCategory = session.GetObjectsProperties(new OID[] { objOIDCategory }, new TPropertyTag[] { ODM_Schema.PropertyTags.ObjectCategoryOID });
                        if (propertyCategory != null && propertyCategory.Length != 0 && propertyCategory[0][0].Exists)
                        {
                            OID category = propertyCategory[0][0].Property.GetoidVal();
                            if (!oid_category.ContainsKey(category))
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {
                        if (objs[i][9].Exists)
                        {
                            OID korrespondent = objs[i][9].Property.GetoidVal();
                            if (!oid_category.ContainsKey(korrespondent))
                            {
                                continue;
                            }
                        }
                    }
                }

                FormReport.ControlInformation controlInformation = new FormReport.ControlInformation();

                // Number comes from the unfiltered position. If tasks 1, 2 and 3 are loaded and
                // task 2 is skipped by the type filter, the rows are numbered 1 and 3.
                controlInformation.Number = i + 1;

                if (objs[i][0].Exists && displayNames.ContainsKey(objs[i][0].Property.GetoidVal()))
                {
                    DS.OID document = objs[i][0].Property.GetoidVal();

                    // Registration number and creation date are stacked on two lines. With no
                    // number only the date remains; with no date, the number is left with a
                    // trailing newline.
                    String indexData = displayNames[document].PR_REGNUMBER;

                    if (!String.IsNullOrEmpty(indexData))
                    {
                        indexData += System.Environment.NewLine;
                    }

                    // MinValue means the creation date was never filled in, so it is left out.
                    if (!System.DateTime.Equals(System.DateTime.MinValue, displayNames[document].DateCreation))
                    {
                        indexData += displayNames[document].DateCreation.ToString(format);
                    }

                    controlInformation.IndexDataOfDocument = indexData;

                    // The category name and content are substituted into the resource template;
                    // either may be null when the property was missing.
                    controlInformation.InformationAboutDoucment = String.Format(Resource.BuilderControlInformation_InformationAboutDoucment, 
                        displayNames[document].CategoryName,
                        displayNames[document].Content);

                    controlInformation.Korrespondent = displayNames[document].Korrespondent;
                }

                if (objs[i][1].Exists)
                {
                    // This lookup always finds a key, because every executor OID read from column
                    // 1 was added to supervisoryPersonsToFind earlier.
                    controlInformation.SupervisoryPerson = supervisoryPersonsToFind[objs[i][1].Property.GetoidVal()];
                }

                // DateTime.MinValue serves as the "no date" marker for both dates below.
                System.DateTime _dueDate = System.DateTime.MinValue;

                System.DateTime receiveDueDate = System.DateTime.MinValue;
                // The advanced execution date (column 3) is shown as the transfer date and is the
                // base of the overdue-day count.
                if (objs[i][3].Exists)
                {
                    receiveDueDate = System.DateTime.FromFileTime(objs[i][3].Property.GettVal());
                    controlInformation.TransefData = receiveDueDate.ToString(format);
                }

                // The planned execution date (column 7) takes precedence over the deadline (column
                // 2) as the planned date shown.
                IPropertyValueHolder holderAdvance = objs[i][7];
                if (holderAdvance.Exists)
                {
                    _dueDate = System.DateTime.FromFileTime(holderAdvance.Property.GettVal());
                }
                else
                {
                    IPropertyValueHolder holder = objs[i][2];
                    if (holder.Exists)
                    {
                        _dueDate = System.DateTime.FromFileTime(holder.Property.GettVal());
                    }
                }
                if (_dueDate != System.DateTime.MinValue)
                {
                    controlInformation.PlanedData = _dueDate.ToString(format);

                    if (receiveDueDate != System.DateTime.MinValue)
                    {
                        // The time of day is dropped, so the difference counts whole calendar
                        // days. A planned day of 20 against an advanced day of 15 gives 5; if the
                        // advanced date is later, the count is negative.
                        System.DateTime date = new DateTime(_dueDate.Year, _dueDate.Month, _dueDate.Day);
                        System.DateTime dateReceive = new DateTime(receiveDueDate.Year, receiveDueDate.Month, receiveDueDate.Day);

                        var difference = date - dateReceive;
                        controlInformation.DayOfExpried = String.Format(Resource.BuilderControlInformation_DayOfExpried, difference.Days);
                    }
                }

                // The execution note is filled only when both the report text and the report date
                // exist.
                if (objs[i][4].Exists && objs[i][5].Exists)
                {

                    // The report date is stored as a FILETIME value and formatted as a local date.
                    System.DateTime horrorDate = DateTime.FromFileTime(objs[i][5].Property.GettVal());
                    horrorDate = horrorDate.ToLocalTime();
                    String dat = horrorDate.ToString(format);

                    controlInformation.AboutOfExecuting = String.Format(Resource.BuilderControlInformation_AboutOfExecuting, objs[i][4].Property.GetstrVal(), dat);
                }

                if (objs[i][6].Exists)
                {
                    controlInformation.GroundsAboutTransferOfTerms = objs[i][6].Property.GetstrVal();
                }

                // Rows are added in task order, minus any the type filter skipped.
                controlReport.ControlInformations.Add(controlInformation);
            }

            _GenerationOfReport(controlReport);
        }


        /// <summary>
        /// Формирвоание отчета.
        /// </summary>
        private void _GenerationOfReport(FormReport.ControlReport controlReport)
        {
            // Clearing also removes the data source added in InitializeComponent. The two names
            // below must match the dataset names in the embedded report definition.
            _ReportViewer.LocalReport.DataSources.Clear();

            BindingSource CoverDataBindingSource = new BindingSource();
            // Row data source: the list of ControlInformation rows.
            CoverDataBindingSource.DataSource = controlReport.ControlInformations;

            Microsoft.Reporting.WinForms.ReportDataSource datasource = new Microsoft.Reporting.WinForms.ReportDataSource();
            datasource.Name = "Dravodor_JalmeZo_EDMS_Reporting_ReportOnControl_FormReport_ControlInformation";
            datasource.Value = CoverDataBindingSource;

            BindingSource bindingSource = new BindingSource();
            // Single-object data source: the ControlReport itself, which supplies header fields
            // such as HeaderEnd.
            bindingSource.DataSource = controlReport;

            Microsoft.Reporting.WinForms.ReportDataSource _datasource = new Microsoft.Reporting.WinForms.ReportDataSource();
            _datasource.Name = "Dravodor_JalmeZo_EDMS_Reporting_ReportOnControl_FormReport_ControlReport";
            _datasource.Value = bindingSource;

            _ReportViewer.LocalReport.DataSources.Add(datasource);
            _ReportViewer.LocalReport.DataSources.Add(_datasource);

            _ReportViewer.RefreshReport();
        }

        private void _ActionSelectDocTypes_Perform()
        {
            // The dialog opens with the current selection. Cancelling leaves it unchanged, and the
            // form is disposed after it closes in either case.
            DocTypesForm form = new DocTypesForm(((ISessionHolder)ObjectHolder).Session, SelectedDocTypes);
            DialogResult result = form.ShowDialog(this);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                SelectedDocTypes = form.SelectedDocTypes;
            }
            form.Dispose();
        }

        private void _ActionSelectEmployees_Perform()
        {
            EmployeeSelectionForm form = new EmployeeSelectionForm(((ISessionHolder)ObjectHolder).Session, SelectedEmployees);

            DialogResult result = form.ShowDialog(this);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Employees are read from the dialog's DepartmentControl selection rather than
                // from a property on the form itself.
                SelectedEmployees = form.DepartmentControl.SelectedItems;
            }
            form.Dispose();
        }

        private void _ActionSelectDeparments_Perform()
        {
            SelectDepartmentsForm form = new SelectDepartmentsForm(((ISessionHolder)ObjectHolder).Session, SelectedDepartments);

            DialogResult result = form.ShowDialog(this);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                SelectedDepartments = form.SelectedDepartments;
            }
            form.Dispose();
        }

        /// <summary>
        /// Null until a selection dialog returns OK. Null or empty doc types mean no type filter,
        /// while null or empty departments stop report generation.
        /// </summary>
        private OID[] SelectedDocTypes
        {
            get;
            set;
        }

        private OID[] SelectedDepartments
        {
            get;
            set;
        }

        private OID[] SelectedEmployees
        {
            get;
            set;
        }

        /// <summary>
        /// The base class handles every action first; a name matching none of the four constants
        /// gets no further handling here.
        /// </summary>
        public override void ActionPerform(String actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionGeneratorReportName)
            {
                this._ActionGeneratorReport_Perform();
                return;
            }
            if (actionUniqueName == ActionSelectDocTypesName)
            {
                this._ActionSelectDocTypes_Perform();
                return;
            }
            if (actionUniqueName == ActionSelectEmployeesName)
            {
                this._ActionSelectEmployees_Perform();
                return;
            }
            if (actionUniqueName == ActionSelectDepartmentsName)
            {
                this._ActionSelectDeparments_Perform();
                return;
            }
        }

        /// <summary>
        /// Освобождение ресурсов, используемых формой.
        /// </summary>
        /// <param name="disposing">Значение True, если следует освободить управляемые ресурсы; в противном случае - значение false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns ControlBindingSource, before
            // the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportOnControl));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.ControlBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._TableLayoutPanelDueDateAndReport = new System.Windows.Forms.TableLayoutPanel();
            this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this._GroupBoxDueDate = new System.Windows.Forms.GroupBox();
            this._TableLayoutPanelDueDate = new System.Windows.Forms.TableLayoutPanel();
            this._LabelBegin = new System.Windows.Forms.Label();
            this._DateTimeEnd = new System.Windows.Forms.DateTimePicker();
            this._LabelEnd = new System.Windows.Forms.Label();
            this._DateTimeBegin = new System.Windows.Forms.DateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.ControlBindingSource)).BeginInit();
            this._TableLayoutPanelDueDateAndReport.SuspendLayout();
            this._GroupBoxDueDate.SuspendLayout();
            this._TableLayoutPanelDueDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlBindingSource
            // 
            this.ControlBindingSource.DataSource = typeof(Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl.FormReport.ControlReport);
            // 
            // _TableLayoutPanelDueDateAndReport
            // 
            resources.ApplyResources(this._TableLayoutPanelDueDateAndReport, "_TableLayoutPanelDueDateAndReport");
            this._TableLayoutPanelDueDateAndReport.Controls.Add(this._ReportViewer, 1, 1);
            this._TableLayoutPanelDueDateAndReport.Controls.Add(this._GroupBoxDueDate, 0, 0);
            this._TableLayoutPanelDueDateAndReport.Name = "_TableLayoutPanelDueDateAndReport";
            // 
            // _ReportViewer
            // 
            resources.ApplyResources(this._ReportViewer, "_ReportViewer");
            reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_ReportOnControl_FormReport_Control";
            reportDataSource1.Value = this.ControlBindingSource;
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
            this._ReportViewer.LocalReport.ReportEmbeddedResource = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl.FormReport.OnControl.rdlc";
            this._ReportViewer.Name = "_ReportViewer";
            // 
            // _GroupBoxDueDate
            // 
            this._GroupBoxDueDate.Controls.Add(this._TableLayoutPanelDueDate);
            resources.ApplyResources(this._GroupBoxDueDate, "_GroupBoxDueDate");
            this._GroupBoxDueDate.Name = "_GroupBoxDueDate";
            this._GroupBoxDueDate.TabStop = false;
            // 
            // _TableLayoutPanelDueDate
            // 
            resources.ApplyResources(this._TableLayoutPanelDueDate, "_TableLayoutPanelDueDate");
            this._TableLayoutPanelDueDate.Controls.Add(this._LabelBegin, 0, 0);
            this._TableLayoutPanelDueDate.Controls.Add(this._DateTimeEnd, 1, 1);
            this._TableLayoutPanelDueDate.Controls.Add(this._LabelEnd, 0, 1);
            this._TableLayoutPanelDueDate.Controls.Add(this._DateTimeBegin, 1, 0);
            this._TableLayoutPanelDueDate.Name = "_TableLayoutPanelDueDate";
            // 
            // _LabelBegin
            // 
            resources.ApplyResources(this._LabelBegin, "_LabelBegin");
            this._LabelBegin.Name = "_LabelBegin";
            // 
            // _DateTimeEnd
            // 
            resources.ApplyResources(this._DateTimeEnd, "_DateTimeEnd");
            this._DateTimeEnd.Name = "_DateTimeEnd";
            // 
            // _LabelEnd
            // 
            resources.ApplyResources(this._LabelEnd, "_LabelEnd");
            this._LabelEnd.Name = "_LabelEnd";
            // 
            // _DateTimeBegin
            // 
            resources.ApplyResources(this._DateTimeBegin, "_DateTimeBegin");
            this._DateTimeBegin.Name = "_DateTimeBegin";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TableLayoutPanelDueDateAndReport);
            this.Name = "ReportOnControl";
            ((System.ComponentModel.ISupportInitialize)(this.ControlBindingSource)).EndInit();
            this._TableLayoutPanelDueDateAndReport.ResumeLayout(false);
            this._GroupBoxDueDate.ResumeLayout(false);
            this._TableLayoutPanelDueDate.ResumeLayout(false);
            this._TableLayoutPanelDueDate.PerformLayout();
            this.ResumeLayout(false);

        }

        private TableLayoutPanel _TableLayoutPanelDueDate;

        private Label _LabelBegin;

        private Label _LabelEnd;

        private TableLayoutPanel _TableLayoutPanelDueDateAndReport;

        /// <summary>
        /// Renders the embedded OnControl.rdlc local report set up in InitializeComponent.
        /// </summary>
        private ReportViewer _ReportViewer;

        /// <summary>
        /// Typed as ControlReport at design time and bound under its own data source name, which
        /// _GenerationOfReport removes when it rebinds.
        /// </summary>
        private BindingSource ControlBindingSource;

        private GroupBox _GroupBoxDueDate;
    }
}
