/*
 * Builds a control report of citizen requests whose tasks are overdue or close to their deadline,
 * and shows it in a WinForms ReportViewer using an RDLC definition stored as an attachment of the
 * form's message. GenerateReport checks the period and the assigned-type selection, calls
 * GenerateDocumentFields, copies the rows into a ControlReport bound to two binding sources, and
 * then loads the definition through OpenRDLCStream. GenerateDocumentFields first calls
 * _GetRestriction, which builds the server-side filter and, in reminder mode, sets _DeadlineDate.
 * The per-task check later reads _DeadlineDate, so that order has to stay. Grouped mode returns
 * its rows in an executor dictionary, while the other modes return a flat array through the out
 * parameter. ActivateRoutine preselects the source folder through the department interface.
 */
using System;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.PhisicalPersonsRequests;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Microsoft.Reporting.WinForms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest
{
    /// <summary>
    /// Report form that is hidden from the designer toolbox and property browser. It works with the
    /// period pickers, the folder, employee and assigned-type selection controls, the progress bar
    /// and the report viewer, together with the base form's action and report-type handling.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    internal class PhisicalPersonsRequestForm : CBaseReportForm
    {
        #region constants

        /// <summary>
        /// Name of the external module that supplies IPhysicalPersonManager. GenerateDocumentFields
        /// passes it to GetExternalModuleInterface, so it has to match the name the module is
        /// registered under.
        /// </summary>
        private const string PHYSICAL_MODULE_NAME = "Подсистема физических лиц";
        #endregion

        #region creator
        public PhisicalPersonsRequestForm()
        {
            InitializeComponent();

            // The full type name is used as the form's unique name, and FormUniqueName returns
            // this same value.
            UniqueName = typeof(PhisicalPersonsRequestForm).FullName;
        }
        #endregion

        #region  InitializeActionsButtons

        /// <summary>
        /// Once the base form has set up its actions, this turns on the folder, employee and
        /// assigned-type selection actions. GenerateReport and GenerateDocumentFields read the
        /// selections those actions make. An action the manager does not know is skipped, not
        /// treated as an error.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            IAction action = _FindActionByName(ActionSelectFoldersName);
            if (action != null)
                action.Visible = true;

            IAction actionEmpl = _FindActionByName(ActionSelectEmployeesName);
            if (actionEmpl != null)
                actionEmpl.Visible = true;

            IAction actionTypes = _FindActionByName(ActionSelectAssignedTypesName);
            if (actionTypes != null)
                actionTypes.Visible = true;
        }

        /// <summary>
        /// Returns null when there is no action manager yet, so callers only need one null check on
        /// the result.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }
        #endregion
        #region props

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }


        /// <summary>
        /// Hides the standard delete-object action for this form. The code here only reads
        /// documents and tasks.
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                return new string[] { StandardActionNames.ActionDeleteObject };
            }
        }

        #endregion

        #region general data

        /// <summary>
        /// Appends one row to the list kept for an executor and creates the ExecutorData on first
        /// use. Keys are matched by the dictionary's comparer, so descriptions it treats as equal
        /// share one list. For example, overdue tasks of the same executor on two requests become
        /// two rows under one key. The final assignment stores a newly created entry; for an
        /// existing entry it writes back the same object.
        /// </summary>
        private void _AddValueToDictionary(SortedDictionary<ExecutorDescription, ExecutorData>
            executor2data, ExecutorDescription executorDescription, JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation controlInformation)
        {
            ExecutorData execInfo;
            if (!executor2data.TryGetValue(executorDescription, out execInfo))
                execInfo = new ExecutorData();

            execInfo.List.Add(controlInformation);

            executor2data[executorDescription] = execInfo;
        }
        #endregion
        #region ActivateRoutine

        /// <summary>
        /// The base activation runs first, then the folder selection is preset.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _InitSourceFolders();
        }

        /// <summary>
        /// Sets the folder selection to the department's citizen-requests folder, taken from the
        /// IDepartment interface of the EDMS module. Any exception is caught and dropped, so the
        /// current selection stays as it was and the user sees nothing. GenerateDocumentFields then
        /// raises its own error if no folder ends up selected.
        /// </summary>
        protected void _InitSourceFolders()
        {
            try
            {
                // The holder is disposed at the end of the block, so the folder OID is read while
                // the interface is still open.
                using (InterfaceHolder<IDepartment> iDepartment = new InterfaceHolder<IDepartment>(ObjectHolder.Session, "EDMS", typeof(IDepartment).ToString()))
                {
                    DS.OID[] folders = { iDepartment.Interface.CitizenRequestsFolder };
                    _SourceFolders.SelectedFolders = folders;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region GenerateContent

        /// <summary>
        /// Collects report rows for documents in the selected folders. It returns null, with
        /// docFields null, when the filter cannot be built, no document matches or no properties
        /// come back. In grouped mode rows go only into the returned dictionary and docFields stays
        /// null. In the other modes the dictionary is null and rows go to docFields. A non-empty
        /// selectedActors limits tasks to those executors; null or empty keeps every executor.
        /// </summary>
        public SortedDictionary<ExecutorDescription, ExecutorData> GenerateDocumentFields(ReportType mode,
            DS.OID[] selectedActors, out ControlInformation[] docFields)
        {
            List<JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation> temptable = new List<JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation>();
            // Maps each employee of the employee dictionary to its display name. The OID equality
            // comparer makes lookups compare OID values. Grouped mode uses this map to name
            // executors picked from selectedActors.
            Dictionary<DS.OID, string> employee2name = new Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            {
                DS.OID[] empls = ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.ID },
                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.Attributes.Employees.Tag }, new DS.TableRestriction(), true, true);

                // The loop below relies on this names array lining up index for index with empls.
                string[] empls_names = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayNames(empls);

                for (int i = 0; i < empls.Length; i++)
                    employee2name[empls[i]] = empls_names[i];
            }

            // docFields is assigned before the early exits, so every return path leaves it null
            // unless rows were collected.
            docFields = null;
            SortedDictionary<ExecutorDescription, ExecutorData> dictExecutionActors = null;

            DS.OID[] folders = _SourceFolders.SelectedFolders;

            // An empty folder selection is raised as an error, which GenerateReport shows through
            // ExceptionForm, rather than being treated as an empty result.
            if (folders == null || folders.Length == 0)
                throw new ApplicationException(Resource.NoFoldersSelected);

            // Building the restriction also sets _DeadlineDate in reminder mode, and the per-task
            // check below reads it, so this call must come before the loop. A null result means
            // the mode was not recognised, and a message has already been shown.
            TableRestrictionHelper restriction = _GetRestriction(mode);
            if (restriction == null)
                return null;

            // Documents are filtered on the server by the restriction built above. The loop then
            // checks the deadline again and adds the type and executor tests for each task.
            DS.OID[] docs = ObjectHolder.Session.ObjectDataManager.GetChildren(folders, new DS.TPropertyTag[] { Folder.Attributes.Documents.Tag }, restriction, true, true);

            if (docs.Length == 0)
                return null;

            // The loop reads these columns by position: 0 is the registration number, 1 the
            // creation date, 2 the content, 3 the author and 4 the list of execution tasks.
            // Reordering this array means changing every index below.
            var Properties = ObjectHolder.Session.ObjectDataManager.GetProperties(docs, new DS.TPropertyTag[]
                                                                                            {
                                                                                                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.PR_REGNUMBER,
                                                                                                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
                                                                                                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_CONTENT,
                                                                                                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR,
                                                                                                Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions.DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag,
                                                                                            });

            int count = Properties.Length;
            if (count <= 0)
                return null;

            // Only grouped mode creates a dictionary. In the other modes it stays null, and
            // GenerateReport sees that null. The Comparer sets both the sort order of executors
            // and which descriptions count as one key.
            if (mode == ReportType.ExpiredWithGroupingByExecutor)
            {
                dictExecutionActors = new SortedDictionary<ExecutorDescription, ExecutorData>(
                    new Comparer());
            }

            // The bar runs from 0 to count minus 1 as documents are processed and is hidden after
            // the loop.
            _ProgressBar.Visible = true;
            _ProgressBar.Maximum = count;

            // The physical-person interface is opened once for all documents and disposed after
            // the loop. It supplies the author's formatted address.
            using (var physPersonInterface = (IPhysicalPersonManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface(PHYSICAL_MODULE_NAME, typeof(IPhysicalPersonManager).FullName))
            {
                string regNumber,
                        results,
                        dateIncoming,
                        content,
                        fullName,
                        address,
                        dateExecution,
                        executor;

                // bAssign records whether the current document has already produced a row from one
                // of its tasks. bSetData says whether the task just looked at was kept. bSetData
                // starts true, so a document with no tasks still yields a row.
                bool bAssign, bSetData;

                for (int j = 0; j < count; j++)
                {
                    // Every field is reset per document so values from the previous request never
                    // carry over into this one.
                    regNumber = string.Empty;
                    dateIncoming = string.Empty;
                    content = string.Empty;
                    executor = string.Empty;
                    results = string.Empty;
                    address = string.Empty;
                    fullName = string.Empty;
                    dateExecution = string.Empty;
                    bAssign = false;
                    bSetData = true;
                    ControlInformation controlInformation = null;

                    _ProgressBar.Value = j;

                    // Each value is used only when its discriminator shows the expected type. A
                    // missing or error value leaves the empty string in the row.
                    if (Properties[j][0].Value.Discriminator == (uint)DS.ptString8.ConstVal)
                        regNumber = Properties[j][0].Value.GetstrVal();

                    if (Properties[j][1].Value.Discriminator == (uint)DS.ptTime.ConstVal)
                    {
                        // FromFileTime turns the stored file time into local time. The date is
                        // shown in the short date format of the current culture.
                        DateTime time = DateTime.FromFileTime(Properties[j][1].Value.GettVal());
                        dateIncoming = time.ToShortDateString();
                    }

                    if (Properties[j][2].Value.Discriminator == (uint)DS.ptString8.ConstVal)
                        content = Properties[j][2].Value.GetstrVal();

                    // The author is the OID of a physical person. A non-OID value, or an empty or
                    // unspecified OID, leaves both name and address empty.
                    if (Properties[j][3].Value.Discriminator == (uint)DS.ptOID.ConstVal)
                    {
                        DS.OID oidEntity = Properties[j][3].Value.GetoidVal();

                        if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(oidEntity))
                        {
                            fullName = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(oidEntity);
                            // The address call is given a one-element array, and only element 0 is
                            // read for this author.
                            address = physPersonInterface.GetFormattedPhysicalPersonAddress(new DS.OID[] {oidEntity}, 
                                PhysicalPersonAddressFormat.FullAddress)[0];
                        }
                    }

                    DS.OID[] tasks = null;
                    // An error value means there is no task list. tasks then stays null, the task
                    // loop is skipped and the document goes to the document-level row step after
                    // it.
                    if (Properties[j][4].Value.Discriminator != (uint) DS.ptError.ConstVal)
                        tasks = Properties[j][4].Value.GetMVoidVal();

                    if (tasks != null)
                    {
                        // Task columns by position: 0 is the executor, 1 the planned finish
                        // deadline, 2 the content shown as notes, 3 the document type, 4 the
                        // report date and 5 the real finish date.
                        DS.ObjectProperty[][] taskProps = ObjectHolder.Session.ObjectDataManager.GetProperties(tasks, new DS.TPropertyTag[] 
                        {   Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Agreement.EDMS_FIELD_DOCUMENT_CONTENT,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL});

                        for (int i = 0, count2 = taskProps.Length; i < count2; i++)
                        {
                            // The per-task fields are reset on each pass, while the document
                            // fields read above are shared by all of its tasks.
                            dateExecution = string.Empty;
                            results = string.Empty;
                            executor = string.Empty;
                            bSetData = true;

                            // Type filter: a task with a type OID is kept only if that type is
                            // among the selected assigned types. A task without a type OID passes,
                            // and so does any task when the selection is empty. For example, with
                            // types A and B selected, a task of type C runs k up to the array
                            // length and is skipped.
                            if (taskProps[i][3].Value.Discriminator == (uint)DS.ptOID.ConstVal
                                && _SourceAssignedType.SelectedAssignedTypes != null
                                && _SourceAssignedType.SelectedAssignedTypes.Length != 0)
                            {
                                DS.OID typeOID = taskProps[i][3].Value.GetoidVal();
                                int k = 0;
                                for (; k < _SourceAssignedType.SelectedAssignedTypes.Length; k++)
                                    if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(typeOID, _SourceAssignedType.SelectedAssignedTypes[k]))
                                        break;

                                if (k == _SourceAssignedType.SelectedAssignedTypes.Length)
                                {
                                    bSetData = false;
                                    continue;
                                }
                            }

                            // A task is skipped when the tag returned for its report date or its
                            // real finish date equals the requested tag. Only tasks where neither
                            // tag matches go on to the deadline step.
                            if (
                                Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(taskProps[i][4].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE) ||
                                Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(taskProps[i][5].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL)
                                )
                            {
                                bSetData = false;
                                continue;
                            }

                            // A task without a deadline value passes this step with an empty
                            // execution date and is not filtered by time.
                            if (taskProps[i][1].Value.Discriminator == (uint)DS.ptTime.ConstVal)
                            {
                                // The task deadline is read with FromFileTime, which already gives
                                // local time. The creation date above is also read with
                                // FromFileTime. Any change to these conversions must keep both
                                // in step with DateTime.Now.
                                DateTime time = DateTime.FromFileTime(taskProps[i][1].Value.GettVal()).ToLocalTime();
                                switch (mode)
                                {
                                    case ReportType.Reminder:
                                        {
                                            // Reminder mode keeps a task only when its deadline
                                            // lies strictly between now and _DeadlineDate. For
                                            // example, with 3 in the reminder box, _DeadlineDate
                                            // is now plus 4 days. A task due in 2 days is kept,
                                            // while one due yesterday or in 5 days is skipped.
                                            if (DateTime.Compare(time, DateTime.Now) == 1 &&
                                                DateTime.Compare(_DeadlineDate, time) == 1)
                                                dateExecution = time.ToShortDateString();
                                            else
                                            {
                                                bSetData = false;
                                                continue;
                                            }
                                        }
                                        break;
                                    default:
                                        // The overdue modes keep a task only when its deadline is
                                        // strictly earlier than now. A deadline exactly at the
                                        // current moment is skipped.
                                        if (DateTime.Compare(DateTime.Now, time) == 1)
                                            dateExecution = time.ToShortDateString();
                                        else
                                        {
                                            bSetData = false;
                                            continue;
                                        }
                                        break;
                                }
                            }

                            // The task content fills the notes column of the row.
                            if (taskProps[i][2].Value.Discriminator == (uint)DS.ptString8.ConstVal)
                                results = taskProps[i][2].Value.GetstrVal();

                            // Grouped mode builds its row here, before the executor check, and
                            // leaves the executor text empty. The executor appears later as the
                            // group key's display name in GenerateReport.
                            if (mode == ReportType.ExpiredWithGroupingByExecutor)
                            {
                                controlInformation = new JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation();
                                controlInformation.NumberInfo = regNumber;
                                controlInformation.DateIncomingInfo = dateIncoming;
                                controlInformation.ContentInfo = content;
                                controlInformation.FullNameInfo = fullName;
                                controlInformation.NotesInfo = results;
                                controlInformation.AddressInfo = address;
                                controlInformation.ConsiderationResultInfo = string.Empty;
                                controlInformation.DateExecutionInfo = dateExecution;
                            }

                            // Without a usable executor OID the task gets no executor text, and in
                            // grouped mode it joins no group, so its row is dropped.
                            if (taskProps[i][0].Value.Discriminator == (uint)DS.ptOID.ConstVal)
                            {
                                DS.OID tagOID = taskProps[i][0].Value.GetoidVal();

                                if (!JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(tagOID))
                                {
                                    // With actors selected, the executor is searched for in
                                    // selectedActors. Each miss sets bSetData to false; in the
                                    // flat modes a hit sets it back to true and stops the search.
                                    // So in those modes bSetData ends true only if the executor
                                    // was found. In grouped mode a hit files the row under that
                                    // executor, named from employee2name, or with an empty name
                                    // when the employee is not in the dictionary.
                                    if (selectedActors != null && selectedActors.Length != 0)
                                    {
                                        for (int k = 0; k < selectedActors.Length; k++)
                                        {
                                            if (JalmeZo.ApplicationServer.Converters.OID.Equals(tagOID, selectedActors[k]))
                                            {
                                                if (mode == ReportType.ExpiredWithGroupingByExecutor)
                                                {
                                                    string departmentName;
                                                    if (!employee2name.TryGetValue(tagOID, out departmentName))
                                                        departmentName = string.Empty;

                                                    ExecutorDescription executorDescription = new ExecutorDescription(tagOID, departmentName);
                                                    _AddValueToDictionary(dictExecutionActors, 
                                                        executorDescription, controlInformation);
                                                }
                                                else
                                                    bSetData = true;

                                                break;
                                            }

                                            bSetData = false;
                                        }
                                    }
                                    else
                                    {
                                        // With no actors selected, every executor is kept. Grouped
                                        // mode then names the group by asking the server for the
                                        // executor's display name, one call per task.
                                        if (mode == ReportType.ExpiredWithGroupingByExecutor)
                                        {
                                            string departmentName = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(tagOID);
                                            ExecutorDescription executorDescription = new ExecutorDescription(tagOID, departmentName);

                                            _AddValueToDictionary(dictExecutionActors,
                                                executorDescription, controlInformation);
                                        }
                                    }

                                    // Executor text is filled only in the flat modes and only for
                                    // tasks that are still kept.
                                    if (mode != ReportType.ExpiredWithGroupingByExecutor && bSetData)
                                        executor = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(tagOID);
                                    else
                                        executor = string.Empty;
                                }
                                else
                                    executor = string.Empty;
                            }
                            else
                                executor = string.Empty;

                            // The flat modes add one row per kept task. bAssign then prevents the
                            // document-level row below.
                            if (mode != ReportType.ExpiredWithGroupingByExecutor && bSetData)
                            {
                                JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation controlInfo = new JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation();
                                controlInfo.NumberInfo = regNumber;
                                controlInfo.DateIncomingInfo = dateIncoming;
                                controlInfo.ContentInfo = content;
                                controlInfo.FullNameInfo = fullName;
                                controlInfo.ExecutorInfo = executor;
                                controlInfo.DateExecutionInfo = dateExecution;
                                controlInfo.NotesInfo = results;
                                controlInfo.AddressInfo = address;

                                temptable.Add(controlInfo);
                                bAssign = true;
                            }
                        }
                    }

                    // Document-level row for the flat modes. A last task that ended with bSetData
                    // true has already added its own row, and a filtered task leaves bSetData
                    // false. So this fires only when the task loop did not run (tasks null or
                    // empty). The row then has empty executor, execution date and notes, as set at
                    // the top of the document pass.
                    if (!bAssign && mode != ReportType.ExpiredWithGroupingByExecutor && bSetData)
                    {
                        JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation controlInfo = new JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation();
                        controlInfo.NumberInfo = regNumber;
                        controlInfo.DateIncomingInfo = dateIncoming;
                        controlInfo.ContentInfo = content;
                        controlInfo.FullNameInfo = fullName;
                        controlInfo.ExecutorInfo = executor;
                        controlInfo.DateExecutionInfo = dateExecution;
                        controlInfo.NotesInfo = results;
                        controlInfo.AddressInfo = address;

                        temptable.Add(controlInfo);
                    }
                }
            }

            _ProgressBar.Visible = false;

            // An empty list is returned as null rather than as an empty array, and GenerateReport
            // reads that as no flat rows.
            if (temptable.Count == 0)
                docFields = null;
            else
                docFields = temptable.ToArray();

            return dictExecutionActors;
        }

        /// <summary>
        /// Builds the server-side document filter for a mode. It combines the creation date within
        /// the period pickers (both ends included), a nested restriction built on the closed-date
        /// attribute, and a sub-restriction on the execution tasks. That sub-restriction joins the
        /// deadline window with CommonRestricts' active-task and non-reported-task restrictions.
        /// Returns null after showing a message when the mode is none of the three known ones.
        /// </summary>
        private TableRestrictionHelper _GetRestriction(ReportType mode)
        {
            PropertyRestrictionHelper restEarlierDate = new PropertyRestrictionHelper(
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, 
                _DateTimePickerBeginOfPeriod.Value,
                DS.relopGE.ConstVal);

            PropertyRestrictionHelper restLaterDate = new PropertyRestrictionHelper(
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, 
                _DateTimePickerEndOfPeriod.Value,
                DS.relopLE.ConstVal);

            ExistRestrictionHelper restExistDateClosed = new ExistRestrictionHelper(
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CLOSED);

            TableRestrictionHelper restDateClosed = new TableRestrictionHelper(DS.flSubString.ConstVal,
                                                                             new IRestrictionHelper[] { restExistDateClosed });

            TableRestrictionHelper restDatePeriodForRequests = new TableRestrictionHelper(DS.flPrefix.ConstVal,
                                                                             new IRestrictionHelper[] { restDateClosed });

            SubRestrictionHelper docsRestrictions = null;

            // The mode is mapped to a branch number. Any other value keeps -1 and reaches the
            // default branch.
            int modeRadioButton = -1;
            if (mode == ReportType.Reminder)
                modeRadioButton = 0;
            else
                if (mode == ReportType.ExpiredWithGroupingByExecutor)
                    modeRadioButton = 1;
                else
                    if (mode == ReportType.Expired)
                        modeRadioButton = 2;

            switch (modeRadioButton)
            {
                case 0:
                    {
                        // Side effect: sets _DeadlineDate for the per-task check in
                        // GenerateDocumentFields. One day is added to the box's value, so with 3
                        // the window runs from now to now plus 4 days.
                        _DeadlineDate = DateTime.Now.AddDays((double)_NumericUpDownDeadlineReminders.Value + 1);

                        // The lower bound is the current moment, taken as local time from UtcNow.
                        // The upper bound is _DeadlineDate, and both ends are included on the
                        // server side.
                        PropertyRestrictionHelper restFinishDeadline_Now = new PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, 
                            DateTime.UtcNow.ToLocalTime(),
                            DS.relopGE.ConstVal);

                        PropertyRestrictionHelper restFinishDeadline =
                            new PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.
                            EDMS_FIELD_DATE_FINISH_DEADLINE, _DeadlineDate, DS.relopLE.ConstVal);

                        TableRestrictionHelper restDeadline = new TableRestrictionHelper(DS.flFullString.ConstVal,
                                                                             new IRestrictionHelper[]
                                                                               {
                                                                                   restFinishDeadline_Now, restFinishDeadline,
                                                                                   CommonRestricts.GetRestrictActiveTask(),
                                                                                   CommonRestricts.GetRestrictNonReportedTask()
                                                                               });

                        docsRestrictions = new SubRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions.DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag, restDeadline);
                    }
                    break;
                // Both overdue modes share one filter: the task deadline is at or before the
                // current moment.
                case 1:
                case 2:
                    {
                        PropertyRestrictionHelper restFinishDeadline =
                            new PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.
                            EDMS_FIELD_DATE_FINISH_DEADLINE, DateTime.Now, DS.relopLE.ConstVal);

                        TableRestrictionHelper restDeadline = new TableRestrictionHelper(DS.flFullString.ConstVal,
                                                                             new IRestrictionHelper[]
                                                                               {
                                                                                   restFinishDeadline,
                                                                                   CommonRestricts.GetRestrictActiveTask(),
                                                                                   CommonRestricts.GetRestrictNonReportedTask()
                                                                               });

                        docsRestrictions = new SubRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions.DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag, restDeadline);
                    }
                    break;
                default:
                    MessageBox.Show(this, Resource.NoFindedRecords, Resource.PhisicalPersonsRequestForm_Name,
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return null;
            }

            if (docsRestrictions == null)
                return null;

            // The period, closed-date and task parts are joined under one flFullString table
            // restriction, the same flag used for the task deadline parts.
            TableRestrictionHelper restRoot = new TableRestrictionHelper(DS.flFullString.ConstVal,
                                                                         new IRestrictionHelper[]
                                                                               {
                                                                                   restEarlierDate, restLaterDate,
                                                                                   restDatePeriodForRequests, docsRestrictions
                                                                               });

            return restRoot;
        }
        #endregion
        #region OpenRDLCStream

        /// <summary>
        /// Finds the RDLC definition for the current report type among the attachments of the
        /// form's message and opens its binary data for reading. The file name comes from the
        /// report subsystem folder: RdlcFileWithGroup for grouped mode and RdlcFileWithoutGroup for
        /// the others. Throws ApplicationException with an extended info entry when that name is
        /// not set or no attachment has it. The caller owns and disposes the returned stream.
        /// </summary>
        private Stream OpenRDLCStream()
        {
            using (var container = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
            {
                // Only the long file name is fetched for the attachment list, since the matching
                // below reads nothing else.
                container.ReSetFetchedAttributes(new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME });

                IObjectHolder[] attachments = container.QueryObjects(0, false);

                IObjectHolder selectedAttach = null;
                using (IObjectHolder report = ObjectHolder.Session.OpenObject(ReportSubsystem_Folder.OID))
                {
                    IObjectPropertyHolder holderWithGroup = report[Category.Attributes.RdlcFileWithGroup.Tag];
                    IObjectPropertyHolder holderWithoutGroup = report[Category.Attributes.RdlcFileWithoutGroup.Tag];

                    string rdlcFileWithGroup = string.Empty;
                    string rdlcFileWithoutGroup = string.Empty;

                    if (holderWithGroup.Exists)
                        rdlcFileWithGroup = holderWithGroup.StringValue;

                    if (holderWithoutGroup.Exists)
                        rdlcFileWithoutGroup = holderWithoutGroup.StringValue;

                    // Only the attribute needed for the current type is checked, so the other one
                    // may stay empty without stopping the report.
                    if (string.IsNullOrEmpty(rdlcFileWithGroup) && TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                        throw new ApplicationException(Resource.RdlcFileNotSet)
                        {
                            Data =  {   { "extended info", string.Format(Resource.AttrNotSetMessage,  
                                        Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportSubsystem_Folder.OID), 
                                        "Rdlc file for report with group") + '\t' }
                                    }
                        };

                    if (string.IsNullOrEmpty(rdlcFileWithoutGroup) && TypeOfReport != ReportType.ExpiredWithGroupingByExecutor)
                        throw new ApplicationException(Resource.RdlcFileNotSet)
                        {
                            Data =  {   { "extended info", string.Format(Resource.AttrNotSetMessage,  
                                        Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportSubsystem_Folder.OID), 
                                        "Rdlc file for report without group") + '\t' }
                                    }
                        };

                    // The first attachment whose long file name equals the configured name,
                    // ignoring case, is chosen. Attachments without a file name are passed over.
                    for (int i = 0; i < attachments.Length; i++)
                    {
                        IObjectPropertyHolder holderAtt = attachments[i][Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME];

                        if (holderAtt.Exists)
                        {
                            if (TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                            {
                                if (string.Compare(rdlcFileWithGroup, holderAtt.StringValue, true) != 0)
                                    continue;

                                selectedAttach = attachments[i];
                                break;

                            }
                            else
                            {
                                if (string.Compare(rdlcFileWithoutGroup, holderAtt.StringValue, true) != 0)
                                    continue;

                                selectedAttach = attachments[i];
                                break;
                            }
                        }
                    }

                    // No match means the configured name was set but no attachment carries it. The
                    // message quotes that name for the current type.
                    if (selectedAttach == null)
                    {
                        string rdlcFileName;
                        if (TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                            rdlcFileName = holderWithGroup.StringValue;
                        else
                            rdlcFileName = holderWithoutGroup.StringValue;

                        throw new ApplicationException(string.Format(Resource.MsgFileNotFound, rdlcFileName))
                        {
                            Data =  {   { "extended info", string.Format(Resource.ExtInfoFileNotFound,  
                                        Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportSubsystem_Folder.OID), 
                                        "Rdlc file for report with group") + '\t' }
                                    }
                        };
                    }
                    else
                        return selectedAttach[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN].OpenStream(ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, false);
                }
            }
        }

        #endregion
        #region GenerateReport

        /// <summary>
        /// Runs the whole report. It checks that the period begins no later than it ends and that
        /// at least one assigned type is selected, gathers rows with GenerateDocumentFields, fills
        /// a ControlReport, rebinds the data sources and loads the RDLC definition. Any exception,
        /// including those raised for a missing folder selection or RDLC file, is shown in
        /// ExceptionForm with its message and full text.
        /// </summary>
        public override void GenerateReport()
        {
            try
            {
                // The wait cursor is restored when this block ends, which is before the definition
                // is loaded and the viewer is refreshed.
                using (var holder = new SystemWaitCursor())
                {
                    if (DateTime.Compare(DateBeginOfPeriod, DateEndOfPeriod) == 1)
                    {
                        MessageBox.Show(this, Resource.DateNotExestString, Resource.ReportFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // An empty type selection stops here. So whenever this method calls
                    // GenerateDocumentFields, at least one assigned type is selected and its type
                    // filter applies.
                    if (_SourceAssignedType.SelectedAssignedTypes == null ||
                        _SourceAssignedType.SelectedAssignedTypes.Length == 0)
                    {
                        MessageBox.Show(this, Resource.ErrTypicalOrder,
                            Resource.ReportFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        _ReportViewer.Clear();
                        return;
                    }

                    ControlInformation[] tempTable;
                    var executors = GenerateDocumentFields(TypeOfReport, _SourceEmployees.SelectedEmployees, out tempTable);

                    // Both null means no rows in either form. In grouped mode the dictionary is
                    // non-null once documents were found, so matching documents with no kept task
                    // still produce an empty report.
                    if (executors == null && tempTable == null)
                    {
                        MessageBox.Show(this, Resource.NoFindedRecords, Resource.PhisicalPersonsRequestForm_Name,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        _ReportViewer.Clear();
                        return;
                    }

                    var controlInfoRoot = new ControlReport();
                    // Flat rows take precedence. The dictionary is used only when there are none,
                    // which is the grouped case, because grouped mode never adds flat rows.
                    if (tempTable != null)
                    {
                        for (int i = 0; i < tempTable.Length; i++)
                        {
                            var row = new JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest.ControlInformation();
                            row.NumberInfo = tempTable[i].NumberInfo;
                            row.DateIncomingInfo = tempTable[i].DateIncomingInfo;
                            row.ContentInfo = tempTable[i].ContentInfo;
                            row.FullNameInfo = tempTable[i].FullNameInfo;
                            row.ExecutorInfo = tempTable[i].ExecutorInfo;
                            row.DateExecutionInfo = tempTable[i].DateExecutionInfo;
                            row.NotesInfo = tempTable[i].NotesInfo;
                            row.AddressInfo = tempTable[i].AddressInfo;
                            controlInfoRoot.ControlInformations.Add(row);
                        }
                    }
                    else
                    {
                        // Groups come out in the order set by the dictionary's comparer. Each row
                        // takes the group key's display name as its executor.
                        foreach (var pair in executors)
                        {
                            for (int i = 0; i < pair.Value.List.Count; i++)
                            {
                                var row = new ControlInformation();
                                row.NumberInfo = pair.Value.List[i].NumberInfo;
                                row.DateIncomingInfo = pair.Value.List[i].DateIncomingInfo;
                                row.ContentInfo = pair.Value.List[i].ContentInfo;
                                row.FullNameInfo = pair.Value.List[i].FullNameInfo;
                                row.DateExecutionInfo = pair.Value.List[i].DateExecutionInfo;
                                row.NotesInfo = pair.Value.List[i].NotesInfo;
                                row.AddressInfo = pair.Value.List[i].AddressInfo;
                                row.ExecutorInfo = pair.Key.DisplayName;
                                controlInfoRoot.ControlInformations.Add(row);
                            }
                        }
                    }

                    // Both overdue modes share one title text. Any other report type leaves
                    // ReportTypeText at its default.
                    switch (TypeOfReport)
                    {
                        case ReportType.Reminder:
                            controlInfoRoot.ReportTypeText = Resource.ReportReminderText;
                            break;
                        case ReportType.ExpiredWithGroupingByExecutor:
                        case ReportType.Expired:
                            controlInfoRoot.ReportTypeText = Resource.ReportOverdueText;
                            break;
                    }

                    // After Reset the processing mode and both data sources are set again. The
                    // data source names must match the dataset names used in the RDLC definition.
                    _ReportViewer.Reset();
                    _ReportViewer.ProcessingMode = ProcessingMode.Local;

                    var dataSourceRow = new ReportDataSource();
                    dataSourceRow.Name = "Dravodor_JalmeZo_EDMS_Reporting_PhisicalPersonsRequest_ControlInformation";
                    dataSourceRow.Value = ControlInformationBindingSource;

                    var dataSource = new ReportDataSource();
                    dataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_PhisicalPersonsRequest_ControlReport";
                    dataSource.Value = ControlReportBindingSource;

                    _ReportViewer.LocalReport.DataSources.Add(dataSourceRow);
                    _ReportViewer.LocalReport.DataSources.Add(dataSource);

                    // The binding sources receive their data after they are registered.
                    // ControlReport supplies the report-level fields, such as the title, and
                    // ControlInformations supplies the detail rows.
                    ControlReportBindingSource.DataSource = controlInfoRoot;
                    ControlInformationBindingSource.DataSource = controlInfoRoot.ControlInformations;
                }
                // The definition is loaded only after the data is bound. OpenRDLCStream throws
                // when it finds no file, and the null check only guards the load and refresh.
                using (var stream = OpenRDLCStream())
                {
                    if (stream != null)
                    {
                        _ReportViewer.LocalReport.LoadReportDefinition(stream);
                        _ReportViewer.LocalReport.Refresh();
                        _ReportViewer.RefreshReport();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.PhisicalPersonsRequestForm_Name);
            }
        }
        #endregion
        #region other

        /// <summary>
        /// Delegates every action to the base form, so no action is handled differently here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        #endregion
        #region dispose
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion



        /// <summary>
        /// Registers the two binding sources as report data sources under the dataset names.
        /// GenerateReport registers the same names again after it resets the viewer.
        /// </summary>
        private void InitializeComponent()
        {
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            // 
            // reportDataSource1
            // 
            reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_PhisicalPersonsRequest_ControlInformation";
            reportDataSource1.Value = this.ControlInformationBindingSource;
            // 
            // reportDataSource2
            // 
            reportDataSource2.Name = "Dravodor_JalmeZo_EDMS_Reporting_PhisicalPersonsRequest_ControlReport";
            reportDataSource2.Value = this.ControlReportBindingSource;
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource2);
        }
    }
}
