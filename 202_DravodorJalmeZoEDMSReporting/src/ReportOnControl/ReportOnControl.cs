/*
 * Builds a control report for the departments checked in a tree. The dates in the two pickers set
 * a creation-date range, the control folders of the checked departments give the task documents in
 * that range, and each task's linked document, executor and dates become one numbered row shown in
 * the ReportViewer. ActivateRoutine fills the tree and hooks its check event, which keeps the
 * generate action enabled only while a node is checked. The generate action checks the range,
 * finds the folders and queries the tasks, then _GenerationTable joins bulk lookups through
 * OID-keyed dictionaries and hands the finished ControlReport to _GenerationOfReport.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using DS;

using OID = DS.OID;
using ConvertersOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using OPM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using TL = Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl
{
    using BusinessLogic = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
    using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;

    public partial class ReportOnControl : BasePropertiesControl
    {
        /// <summary>
        /// Returns the full type name, so every instance gives the same unique form name.
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                return typeof(ReportOnControl).FullName;
            }
        }

        /// <summary>
        /// The icon always comes from the ReportControl1 resource; the setter discards any value
        /// assigned to it.
        /// </summary>
        public override System.Drawing.Icon FormIcon
        {
            get
            {
                return Resource.ReportControl1;
            }

            set
            {
                
            }
        }

        public ReportOnControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the start of the range, fills the department tree, then subscribes to check changes
        /// so the generate action follows the checked state.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            DateTime Today = DateTime.Today;
            // The start defaults to midnight on the first day of the current month, so on the 17th
            // it becomes the 1st; the end picker keeps its own value.
            _DateTimeBegin.Value = new DateTime(Today.Year, Today.Month, 1);
            _LoadValueObjectContainer();
            // Paired with the unsubscription in Shutdown, so each activation needs a matching
            // Shutdown to avoid a duplicate handler.
            _ObjectContainerControl.TreeView.AfterCheck += TreeView_AfterCheck;
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Removes the handler added in ActivateRoutine, so the tree no longer calls back into
            // this control.
            _ObjectContainerControl.TreeView.AfterCheck -= TreeView_AfterCheck;
        }

        #region Инициализация объектов контрола

        /// <summary>
        /// Hides the standard delete action when a toolstrip provider exists, then creates the
        /// report-generation action and appends it to the control's action manager.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            if (ToolStripProvider != null)
            {
                IAction DeleteObjectIAction = ToolStripProvider.ActionManager.FindAction(StandardActionNames.ActionDeleteObject);
                DeleteObjectIAction.Visible = false;
            }


            _ActionGeneratorReport = new Dravodor.FUIS.Action();
            _ActionGeneratorReport.Name = "_ActionGeneratorReport";
            _ActionGeneratorReport.Text = Resource.Generation;
            // Clicking the action runs the whole query-and-render chain in
            // _ActionGeneratorReport_Perform.
            _ActionGeneratorReport.Perform += new EventHandler(_ActionGeneratorReport_Perform);
            _ActionGeneratorReport.Image = global::Dravodor.JalmeZo.EDMS.Reporting.Resource.document_gear;
            _ActionManager.AppendAction(_ActionGeneratorReport);
        }


        #endregion

        protected override void UpdateActionsButtons()
        {
            // Enabled only when the tree reports at least one checked node; a null CheckedNodes
            // array counts as none.
            _ActionGeneratorReport.Enabled = 
                _ObjectContainerControl.CheckedNodes != null && 
                _ObjectContainerControl.CheckedNodes.Length != 0;
            base.UpdateActionsButtons();
        }

        /// <summary>
        /// Rebuilds the tree from scratch with the department dictionary folder as its root, using
        /// the two department categories and their listed attribute names.
        /// </summary>
        private void _LoadValueObjectContainer()
        {
            _ObjectContainerControl.Clear();
            // Maps each category name to the attribute names given to the tree for objects of that
            // category.
            CategoriesNamesCollection Categories = new CategoriesNamesCollection();
            AttributeNamesCollection DepartmentDictionary = Categories.Add("JalmeZo.Business logic.Department dictionary");
            DepartmentDictionary.Add("Departments");
            DepartmentDictionary.Add("Display name");
            AttributeNamesCollection Department = Categories.Add("JalmeZo.Business logic.Department");
            Department.Add("Departments");
            Department.Add("Display name");

            var dataHolder = ObjectHolder.Session.OpenObject(BusinessLogic.Schema.DepartmentDictionary.Folder.OID, new IAttributeDescriptionHolder[] { });

            _ObjectContainerControl.AppendRootObject(dataHolder, Categories);

            // Expands the root on load by giving its full-or-local location string as the only
            // expanded path.
            _ObjectContainerControl.ExpandedLocationStrings = new string[] { dataHolder.GetLocationString(OPM.LocationStringDetection.FullNameOrLocalName) };
        }

        /// <summary>
        /// Any check or uncheck re-evaluates whether the generate action is enabled.
        /// </summary>
        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            UpdateActionsButtons();
        }

        /// <summary>
        /// Validates the range, turns the checked departments into a set of control folders, and
        /// queries the task documents in those folders created within the range; each early return
        /// leaves the current report untouched.
        /// </summary>
        private void _ActionGeneratorReport_Perform(object sender, EventArgs e)
        {
            DateTime beginDate = _DateTimeBegin.Value;
            DateTime endDate = _DateTimeEnd.Value;
            // The end must be strictly later than the start, time of day included; equal values
            // are rejected.
            if (endDate <= beginDate)
            {
                // Negative padding pulls the error icon 30 pixels into the picker's own area.
                ErrorDate.SetIconPadding(_DateTimeEnd, -30);
                ErrorDate.SetError(_DateTimeEnd, Resource.DiapozonOfDatesIsSetNotRight);
                return;
            }
            else
            {
                // An empty string clears an error left by an earlier failed attempt.
                ErrorDate.SetError(_DateTimeEnd, string.Empty);
            }
            IObjectHolder[] departments = _ObjectContainerControl.CheckedNodes;
            if (departments.Length == 0)
            {
                return;
            }
            // Ids keep the order of the checked nodes, so props[i] below belongs to
            // departments[i].
            OID[] oids = new OID[departments.Length];
            for (int i = 0; i < departments.Length; i++)
			{
                oids[i] = departments[i].Id;
			}

            // Requests the Control and ToControl folder properties of every department in one
            // call; each row should carry them at positions 0 and 1, which the loop checks by tag.
            ObjectProperty[][] props = ObjectHolder.Session.ObjectDataManager.GetProperties(
                                oids, 
                                new TPropertyTag[] { 
                                    BusinessLogic.Controllable.Schema.FoldersInObjects.Control,
                                    BusinessLogic.Controllable.Schema.FoldersInObjects.ToControl });
            // Used as a set: only the keys matter, the values stay null, and the OID comparer
            // merges folders shared by several departments.
            Dictionary<OID, object> _FoldersOIDsIsControlType = new Dictionary<OID, object>(ConvertersOID.EqualityComparer.Instance);

            for (int i = 0; i < props.Length; i++)
            {
                // A department counts only when both positions carry the requested tags; a row
                // where either tag differs is skipped.
                bool isFoldersControl =
                    PropertyTag.Equals(props[i][0].PropertyTag, BusinessLogic.Controllable.Schema.FoldersInObjects.Control)
                    && PropertyTag.Equals(props[i][1].PropertyTag, BusinessLogic.Controllable.Schema.FoldersInObjects.ToControl);
                if (isFoldersControl)
                {
                    // Both folders are added by key assignment rather than Add, so a folder seen
                    // twice does not throw.
                    _FoldersOIDsIsControlType[props[i][0].Value.GetoidVal()] = null;
                    _FoldersOIDsIsControlType[props[i][1].Value.GetoidVal()] = null;
                }
            }
            // No department had both folders, so there is nothing to query; the user is told, and
            // no report is built.
            if (_FoldersOIDsIsControlType.Count == 0)
            {
                MessageBox.Show(Resource.ThereAreNotControlFoldersInTheChosenDepartments,
                    Resource.ConstructionOfReport,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                return;
            }
            OID[] oidsFolders = TL.Sets.GetKeyArray(_FoldersOIDsIsControlType);

            // Matches only task-category objects whose creation date lies in the inclusive range,
            // begin ≤ date ≤ end, with all three conditions joined by And.
            TableRestriction restiction = new TableRestrictionHelper(TableRestriction.Types.And, new IRestrictionHelper[] { 
                                                        new PropertyRestrictionHelper(EDMS.Schema.PropertyTags.Object.Category, EDMS.Schema.CA_Task.CategoryId, PropertyRestriction.RelationTypes._EQ),
                                                        new PropertyRestrictionHelper(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_CREATION, beginDate, PropertyRestriction.RelationTypes._GE),
                                                        new PropertyRestrictionHelper(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_CREATION, endDate, PropertyRestriction.RelationTypes._LE)
            }).GetTableRestriction();
            // Fetches the children under the documents attribute of all control folders that meet
            // the restriction.
            OID[] Documents = ObjectHolder.Session.ObjectDataManager.GetChildren(
                oidsFolders, 
                new TPropertyTag[] { BusinessLogic.Schema.Folder.Attributes.Documents.Tag },
                restiction,
                true,
                true);
            // The dates are passed on only for the report header.
            _GenerationTable(Documents, beginDate, endDate);
        }

        /// <summary>
        /// Builds the report rows in three bulk rounds: task properties, then executor names, then
        /// linked documents with their category and correspondent names. Each result is paired with
        /// its OIDs by position, so every bulk call must return rows in the order of its input
        /// array.
        /// </summary>
        private void _GenerationTable(OID[] documents, DateTime begin, DateTime end)
        {
            // An empty result is reported to the user instead of showing an empty report.
            if (documents.Length == 0)
            {
                MessageBox.Show(Resource.ThereAreNotCommissions,
                    Resource.ConstructionOfReport,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            // Row positions used below: 0 linked document, 1 executor, 2 deadline, 3 advanced
            // execution date, 4 executor report, 5 report date, 6 transfer-of-terms information, 7
            // planned execution date; position 8 is not read here.
            var propsDocuments = ObjectHolder.Session.GetObjectsProperties(
                documents,
                new TPropertyTag[]{
                    EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENT,
                    EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR,
                    EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                    BusinessLogic.Controllable.Schema.Controllable.Attributes.AdvancedDateOfExecution.Tag,
                    EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT,
                    EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                    BusinessLogic.Controllable.Schema.Controllable.Attributes.InformationAboutTransferenceOfTerms.Tag,
                    BusinessLogic.Controllable.Schema.Controllable.Attributes.PlannedDateOfExecution.Tag,
                    EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT
                    });
            // Both act as sets that merge repeated OIDs, so each linked document and each executor
            // is looked up once; the second one later maps executors to display names.
            Dictionary<OID, Object> _SupervisoryPerson = new Dictionary<OID, object>(ConvertersOID.EqualityComparer.Instance);
            Dictionary<OID, String> _SupervisoryPersonNames = new Dictionary<OID, string>(ConvertersOID.EqualityComparer.Instance);

            for (int i = 0; i < propsDocuments.Length; i++)
            {
                if (propsDocuments[i][0].Exists)
                {
                    _SupervisoryPerson[propsDocuments[i][0].Property.GetoidVal()] = null;
                }
                if (propsDocuments[i][1].Exists)
                {
                    _SupervisoryPersonNames[propsDocuments[i][1].Property.GetoidVal()] = null;
                }
            }

            // Display names come back as an array aligned with SupervisoryPersonNamesOIDs and
            // replace the null placeholders.
            OID[] SupervisoryPersonNamesOIDs = TL.Sets.GetKeyArray(_SupervisoryPersonNames);
            String[] SupervisoryPersonDisplayNames = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayNames(SupervisoryPersonNamesOIDs);
            for (int i = 0; i < SupervisoryPersonDisplayNames.Length; i++)
            {
                _SupervisoryPersonNames[SupervisoryPersonNamesOIDs[i]] = SupervisoryPersonDisplayNames[i];
            }

            IJalmeZoSession Session = ObjectHolder.Session;

            // Positions for linked documents: 0 identifier, 1 category, 2 registration number, 3
            // creation date, 4 content, 5 correspondent.
            var propsLinkedDocuments = Session.GetObjectsProperties(TL.Sets.GetKeyArray(_SupervisoryPerson),
                new TPropertyTag[]{
                    EDMS.Schema.PropertyTags.Object.Identifier,
                    EDMS.Schema.PropertyTags.Object.Category,
                    EDMS.Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER,
                    EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION,
                    EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT,
                    EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT
                });

            // Category and correspondent OIDs share one set because both are resolved the same
            // way, by display name; the stored value is not read.
            Dictionary<OID, object> _KorrespondentNames = new Dictionary<OID, object>(ConvertersOID.EqualityComparer.Instance);
            for (int i = 0; i < propsLinkedDocuments.Length; i++)
            {
                if (propsLinkedDocuments[i][1].Exists)
                {
                    OID oid = propsLinkedDocuments[i][1].Property.GetoidVal();
                    _KorrespondentNames[oid] = oid;
                }
                if (propsLinkedDocuments[i][5].Exists)
                {
                    OID oid = propsLinkedDocuments[i][5].Property.GetoidVal();
                    _KorrespondentNames[oid] = oid;
                }
            }
            Dictionary<OID, String> _KorrespondentNamesStings = new Dictionary<OID, string>(ConvertersOID.EqualityComparer.Instance);
            OID[] KorrespondentsNames = TL.Sets.GetKeyArray(_KorrespondentNames);
            var propsKorrespondentList = Session.GetObjectsProperties(
                KorrespondentsNames,
                new TPropertyTag[]{
                    OPM.Schema.PropertyTags.DisplayName
                });
            // An object without a display name maps to an empty string, so later lookups by these
            // keys always find an entry.
            for (int i = 0; i < propsKorrespondentList.Length; i++)
            {
                string KorrespondentName = string.Empty;
                if (propsKorrespondentList[i][0].Exists)
                {
                    KorrespondentName = propsKorrespondentList[i][0].Property.GetstrVal();
                }
                _KorrespondentNamesStings[KorrespondentsNames[i]] = KorrespondentName;
            }

            // Keyed by each linked document's own identifier property, which the row loop matches
            // against the tasks' linked-document references.
            Dictionary<OID, InfoLinkedDocument> dictLinkedDocumets = new Dictionary<OID, InfoLinkedDocument>(ConvertersOID.EqualityComparer.Instance);
            for (int i = 0; i < propsLinkedDocuments.Length; i++)
            {
                InfoLinkedDocument linkedDocument = new InfoLinkedDocument();
                // Documents without an identifier are left out, so their tasks get no document
                // columns.
                if (propsLinkedDocuments[i][0].Exists)
                {
                    if (propsLinkedDocuments[i][1].Exists)
                    {
                        // CategoryName is the display name of the category object, taken from the
                        // shared name map.
                        linkedDocument.CategoryName = _KorrespondentNamesStings[propsLinkedDocuments[i][1].Property.GetoidVal()];
                    }
                    if (propsLinkedDocuments[i][2].Exists)
                    {
                        linkedDocument.PR_REGNUMBER = propsLinkedDocuments[i][2].Property.GetstrVal();
                    }
                    if (propsLinkedDocuments[i][3].Exists)
                    {
                        // The stored value is a Windows file time; when it is absent, DateCreation
                        // stays at DateTime.MinValue, which the row loop treats as unset.
                        linkedDocument.DateCreation = DateTime.FromFileTime(propsLinkedDocuments[i][3].Property.GettVal()).ToLocalTime();
                    }
                    if (propsLinkedDocuments[i][4].Exists)
                    {
                        linkedDocument.Content = propsLinkedDocuments[i][4].Property.GetstrVal();
                    }
                    if (propsLinkedDocuments[i][5].Exists)
                    {
                        linkedDocument.Korrespondent = _KorrespondentNamesStings[propsLinkedDocuments[i][5].Property.GetoidVal()];
                    }
                    dictLinkedDocumets[propsLinkedDocuments[i][0].Property.GetoidVal()] = linkedDocument;
                }
            }

            FormReport.ControlReport ControlReport = new FormReport.ControlReport();
            string patternDate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            // The header shows the range start and end in the current culture's short date
            // pattern.
            ControlReport.HeaderEnd = string.Format(Resource.HeaderEnd, begin.ToString(patternDate), end.ToString(patternDate));

            for (int i = 0; i < propsDocuments.Length; i++)
            {
                FormReport.ControlInformation controlInformation = new FormReport.ControlInformation();
                // Rows are numbered from 1 in the order the task query returned them.
                controlInformation.Number = i + 1;
                // Document columns are filled only when the task has a linked document whose
                // identifier was found; otherwise they stay unset.
                if (propsDocuments[i][0].Exists && dictLinkedDocumets.ContainsKey(propsDocuments[i][0].Property.GetoidVal()))
                {
                    OID linkedDoucumentId = propsDocuments[i][0].Property.GetoidVal();
                    // A linked document without an entry leaves the document columns empty.
                    String indexDataOfDocument = dictLinkedDocumets[linkedDoucumentId].PR_REGNUMBER;
                    // A line break is added only after a non-empty number, so a number and a date
                    // give the number, a newline and then the date, while no number gives just the
                    // date.
                    if (!string.IsNullOrEmpty(indexDataOfDocument))
                    {
                        indexDataOfDocument += Environment.NewLine;
                    }
                    // The creation date is left out when it was missing; when present it uses the
                    // default ToString format, not the short pattern.
                    if (!DateTime.Equals(DateTime.MinValue, dictLinkedDocumets[linkedDoucumentId].DateCreation))
                    {
                        indexDataOfDocument += dictLinkedDocumets[linkedDoucumentId].DateCreation.ToString();
                    }
                    controlInformation.IndexDataOfDocument = indexDataOfDocument;
                    controlInformation.InformationAboutDoucment =
                        string.Format(BuilderControlInformation.InformationAboutDoucment,
                                        dictLinkedDocumets[linkedDoucumentId].CategoryName,
                                        dictLinkedDocumets[linkedDoucumentId].Content);

                    controlInformation.Korrespondent = dictLinkedDocumets[linkedDoucumentId].Korrespondent;
                }
                if (propsDocuments[i][1].Exists)
                {
                    // Uses the executor display name fetched in the bulk call above.
                    controlInformation.SupervisoryPerson = _SupervisoryPersonNames[propsDocuments[i][1].Property.GetoidVal()];
                }
                // MinValue marks each date as absent for the checks further down.
                DateTime planedDate = DateTime.MinValue;
                DateTime createdDate = DateTime.MinValue;
                // The position 3 date fills the transfer column and is the start of the day count.
                if (propsDocuments[i][3].Exists)
                {
                    var property = propsDocuments[i][3].Property;
                    createdDate = DateTime.FromFileTime(property.GettVal());
                    controlInformation.TransefData = createdDate.ToString(patternDate);
                }
                // The position 7 date is the planned date when present; otherwise the deadline at
                // position 2 is used.
                var advancedDateOfExecution = propsDocuments[i][7];
                if (advancedDateOfExecution.Exists)
                {
                    var property = advancedDateOfExecution.Property;
                    planedDate = DateTime.FromFileTime(property.GettVal());
                }
                else
                {
                    var DEADLINE = propsDocuments[i][2];
                    if (DEADLINE.Exists)
                    {
                        var property = DEADLINE.Property;
                        planedDate = DateTime.FromFileTime(property.GettVal());
                    }
                }
                // The planned date is shown whenever one was found; the day count also needs the
                // position 3 date.
                if (planedDate != DateTime.MinValue)
                {
                    controlInformation.PlanedData = planedDate.ToString(patternDate);
                    if (createdDate != DateTime.MinValue)
                    {
                        // Both dates are cut to midnight before subtracting, so whole calendar
                        // days count: planned on the 10th at 09:00 and started on the 3rd at 18:00
                        // gives 7, and a planned date before the start gives a negative number.
                        DateTime dateEnd = new DateTime(planedDate.Year, planedDate.Month, planedDate.Day);
                        DateTime dateBegin = new DateTime(createdDate.Year, createdDate.Month, createdDate.Day);
                        TimeSpan interval = dateEnd - dateBegin;
                        controlInformation.DayOfExpried = string.Format(BuilderControlInformation.DayOfExpried, interval.Days);
                    }
                }
                // Execution info needs both the report text and its date; either one alone adds
                // nothing.
                if (propsDocuments[i][4].Exists && propsDocuments[i][5].Exists)
                {
                    controlInformation.AboutOfExecuting =
                        string.Format(BuilderControlInformation.AboutOfExecuting,
                                        propsDocuments[i][4].Property.GetstrVal(),
                                        DateTime.FromFileTime(propsDocuments[i][5].Property.GettVal()).ToLocalTime());
                }
                if (propsDocuments[i][6].Exists)
                {
                    controlInformation.GroundsAboutTransferOfTerms = propsDocuments[i][6].Property.GetstrVal();
                }
                ControlReport.ControlInformations.Add(controlInformation);
            }
            _GenerationOfReport(ControlReport);
        }

        /// <summary>
        /// Replaces the viewer's data sources with the row list and the report object, then redraws
        /// the viewer.
        /// </summary>
        private void _GenerationOfReport(FormReport.ControlReport controlReport)
        {
            // Clearing also removes the data source set up at design time, so only the two sources
            // added below remain.
            _ReportViewer.LocalReport.DataSources.Clear();

            BindingSource bindingSource1 = new BindingSource();
            // Создаем источник данных для отчета
            bindingSource1.DataSource = controlReport.ControlInformations;

            ReportDataSource reportDataSource1 = new ReportDataSource();
            // Each source name must equal a dataset name in the embedded report definition, or the
            // viewer cannot bind that dataset.
            reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_ReportOnControl_FormReport_ControlInformation";
            // Устанавливаем источник данных для отчета
            reportDataSource1.Value = bindingSource1;

            BindingSource bindingSource2 = new BindingSource();
            // The report object itself is the second source and supplies single values such as the
            // header.
            bindingSource2.DataSource = controlReport;

            ReportDataSource reportDataSource2 = new ReportDataSource();
            reportDataSource2.Name = "Dravodor_JalmeZo_EDMS_Reporting_ReportOnControl_FormReport_ControlReport";
            reportDataSource2.Value = bindingSource2;

            _ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
            _ReportViewer.LocalReport.DataSources.Add(reportDataSource2);
            _ReportViewer.RefreshReport();
        }
    }
}
