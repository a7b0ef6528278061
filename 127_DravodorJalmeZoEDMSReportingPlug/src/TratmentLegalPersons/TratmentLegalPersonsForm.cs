/*
 * Builds a Windows Forms report of documents in the selected folders whose tasks are overdue or
 * close to their deadline, and renders it in a ReportViewer in local mode from an RDLC layout
 * stored as an attachment. GenerateReport checks the form's selections, then calls
 * GenerateDocumentFields, which gets a server-side filter from _GetRestriction and reads document
 * and task properties one document at a time. The resulting rows are copied into a ControlReport
 * that is bound to two named data sources. In grouped mode the rows are collected per executor in
 * a sorted dictionary through _AddValueToDictionary; the other two modes return a flat array.
 * OpenRDLCStream then picks the layout whose file name is configured for the current mode.
 * _GetRestriction must run before the row loop, because it sets the reminder horizon that the loop
 * reads.
 */
using System;
using String = System.String;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ObjectModel.Data;
using Microsoft.Reporting.WinForms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentLegalPersons
{
    using System.ComponentModel;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
    using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.TratementLegalPersonsReminder;
    using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using System.Windows.Forms;
    using DS;
    using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
    using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
    using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
    using Category = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.TratementLegalPersonsReminder.Category;

    /// <summary>
    /// Summary description for TratmentLegalPersonsForm.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    internal class TratmentLegalPersonsForm : CBaseReportForm
    {
        /// <summary>
        /// Only runs the designer setup after the base form has been built.
        /// </summary>
        public TratmentLegalPersonsForm()
            : base()
        {
            InitializeComponent();
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Инициализация кнопок панели общих действий
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            // The base call creates the standard actions first, so the lookups below can find the
            // folder, employee and assigned-type selectors and make them visible. An action that
            // is not found is skipped.
            base.InitializeActionsButtons();
            IAction action;

            action = _FindActionByName(ActionSelectFoldersName);
            if (action != null)
            {
                action.Visible = true;
            }
            
            action = _FindActionByName(ActionSelectEmployeesName);
            if (action != null)
            {
                action.Visible = true;
            }

            action = _FindActionByName(ActionSelectAssignedTypesName);
            if (action != null)
            {
                action.Visible = true;
            }
        }

        /// <summary>
        /// Find action by his name
        /// </summary>
        /// <param name="name"> Name</param>
        /// <returns> Action </returns>
        private IAction _FindActionByName(string name)
        {
            // Returns null instead of throwing when the form has no action manager, and every
            // caller checks for that null.
            return _ActionManager == null ? null : _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Get Array of Actions, that should be hiden
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                // Lists the standard action names to hide for this form; only the delete action is
                // listed.
                return new string[]
				{
					StandardActionNames.ActionDeleteObject
				};
            }
        }

        /// <summary>
        /// Открытие потока содержимого файла rdlc-отчета
        /// </summary>
        private System.IO.Stream OpenRDLCStream()
        {
            // Lists the attachments of this form's object and fetches only their long file names,
            // so the layout file can be chosen by name before any content is read.
            using (var childrenFolder = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
            {
                // Загружаем список объектов-файлов
                childrenFolder.ReSetFetchedAttributes(new TPropertyTag[]{Attachment.PR_ATTACH_LONG_FILENAME});
                IObjectHolder[] fileObjects = childrenFolder.QueryObjects(0, false);

                IObjectHolder fileObject = null;

                // The report subsystem folder holds two configured file names: one for the grouped
                // layout and one shared by the other modes. An attribute that does not exist
                // leaves its name empty.
                using (var rootFolder = ObjectHolder.Session.OpenObject(ReportSubsystem_Folder.OID))
                {
                    // Получаем имя файла в зависимости от результатов расчёта отчёта
                    var withGroup = rootFolder[Category.Attributes.RdlcFileWithGroup.Tag];
                    var withoutGroup = rootFolder[Category.Attributes.RdlcFileWithoutGroup.Tag];
                    string fileNameWithGroup = string.Empty;
                    string fileNameWithoutGroup = string.Empty;
                    
                    if (withGroup.Exists)
                    {
                        fileNameWithGroup = withGroup.StringValue;
                    }

                    if (withoutGroup.Exists)
                    {
                        fileNameWithoutGroup = withoutGroup.StringValue;
                    }

                    // Only the name the current mode needs must be set. Grouped mode fails when
                    // the grouped name is empty, and any other mode fails when the ungrouped name
                    // is empty. The extended info gives the folder OID and the tag of the missing
                    // attribute.
                    if (string.IsNullOrEmpty(fileNameWithGroup) && this.TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                    {
                        throw new ApplicationException(Resource.RdlcFileNotSet)
                        {
                            Data =
                            {
                                { "extended info", string.Format(
                                    Resource.AttrNotSetMessage, 
                                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportSubsystem_Folder.OID),
                                    PropertyTag.ToString(Category.Attributes.RdlcFileWithGroup.Tag)) + "\t"
                                }
                            }
                        };
                    }

                    if (string.IsNullOrEmpty(fileNameWithoutGroup) && this.TypeOfReport != ReportType.ExpiredWithGroupingByExecutor)
                    {
                        throw new ApplicationException(Resource.RdlcFileNotSet)
                        {
                            Data =
                            {
                                { "extended info", string.Format(
                                    Resource.AttrNotSetMessage, 
                                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportSubsystem_Folder.OID),
                                    PropertyTag.ToString(Category.Attributes.RdlcFileWithoutGroup.Tag)) + "\t"
                                }
                            }
                        };
                    }

                    // Ищем такой объект-файл
                    for (Int32 i = 0; i < fileObjects.Length; ++i)
                    {
                        // Names are compared case-insensitively and the first matching attachment
                        // wins. Attachments without a long file name are passed over.
                        var tValue = fileObjects[i][Attachment.PR_ATTACH_LONG_FILENAME];
                        if (tValue.Exists)
                        {
                            if (this.TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                            {
                                if (String.Compare(fileNameWithGroup, tValue.StringValue, true) != 0)
                                    continue;
                                fileObject = fileObjects[i];
                                break;
                            }
                            else
                            {
                                if (String.Compare(fileNameWithoutGroup, tValue.StringValue, true) == 0)
                                {
                                    fileObject = fileObjects[i];
                                    break;
                                }
                            }
                        }
                    }

                    // No attachment carries the configured name. The message quotes that name, and
                    // the extended info points to the attribute that holds it for the current
                    // mode.
                    if (fileObject == null)
                    {
                        string reportName;
                        if (this.TypeOfReport == ReportType.ExpiredWithGroupingByExecutor)
                        {
                            reportName = withGroup.StringValue;
                        }
                        else
                        {
                            reportName = withoutGroup.StringValue;
                        }

                        throw new ApplicationException(string.Format(Resource.MsgFileNotFound, reportName))
                        {
                            Data =
                            {
                                { "extended info", string.Format(
                                    Resource.ExtInfoFileNotFound,
                                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ReportSubsystem_Folder.OID),
                                    PropertyTag.ToString(this.TypeOfReport == ReportType.ExpiredWithGroupingByExecutor
                                        ? Category.Attributes.RdlcFileWithGroup.Tag
                                        : Category.Attributes.RdlcFileWithoutGroup.Tag)) + "\t"
                                }
                            }
                        };
                    }
                    
                    // Открываем его
                    return fileObject[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, false);
                }
            }
        }

        /// <summary>
        /// Generate or build report
        /// </summary>
        public override void GenerateReport()
        {
            // Any exception from the checks, the data gathering or the layout loading ends in the
            // error form below. This includes the ApplicationExceptions thrown by OpenRDLCStream
            // and GenerateDocumentFields, so none of them propagate.
            try
            {
                ControlInformation[] docFields;
                // The wait cursor covers only the checks and the data gathering; the layout is
                // loaded after this block ends.
                using (new FUIS.SystemWaitCursor())  
                {
                    // A start date later than the end date stops the run with a warning; equal
                    // dates are allowed.
                    if (DateTime.Compare(this.DateBeginOfPeriod, this.DateEndOfPeriod) == 1)
                    {
                        MessageBox
                            .Show(this, Resource.DateNotExestString, Resource.ReportFormOptions_Name,
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // At least one assigned type must be selected, because GenerateDocumentFields
                    // filters tasks by this selection. The viewer is cleared so that an earlier
                    // report does not stay on screen.
                    if ((_SourceAssignedType.SelectedAssignedTypes == null) || (_SourceAssignedType.SelectedAssignedTypes.Length == 0))
                    {
                        MessageBox
                            .Show(this, Resource.ErrTypicalOrder, Resource.ReportFormOptions_Name,
                                  MessageBoxButtons.OK, MessageBoxIcon.Information);
                        _ReportViewer.Clear();
                        return;
                    }

                    // Both outputs being null means nothing matched. The flat modes always return
                    // a null dictionary, and docFields is null when no row was built. In grouped
                    // mode docFields is always null, so this check passes whenever a dictionary
                    // was created, even an empty one.
                    SortedDictionary<ExecutorDescription, ExecutorData> dictionary = GenerateDocumentFields(this.TypeOfReport, _SourceEmployees.SelectedEmployees, out docFields);
                    if (dictionary == null && docFields == null)
                    {
                        MessageBox
                            .Show(this, Resource.NoFindedRecords, Resource.ReportFormOptions_Name,
                                  MessageBoxButtons.OK, MessageBoxIcon.Information);
                        _ReportViewer.Clear();
                        return;
                    }

                    OID[] folders = _SourceFolders.SelectedFolders;
                    if (folders == null || folders.Length == 0)
                    {
                        MessageBox
                            .Show(this, Resource.NoFoldersSelected, Resource.ReportFormOptions_Name,
                                  MessageBoxButtons.OK, MessageBoxIcon.Information);
                        _ReportViewer.Clear();
                        return;
                    }

                    // ControlReport is the single header record, and its ControlInformations list
                    // becomes the detail rows.
                    ControlReport controlReport = new ControlReport();
                     
                    controlReport.ReportHeader = Resources.ReportHeader;
              
                    // The flat modes supply ready rows, which are copied field by field into new
                    // objects.
                    if (docFields != null)
                    {
                        for (int i = 0; i < docFields.Length; ++i)
                        {
                            ControlInformation controlInformation = new ControlInformation();
                            controlInformation.NumberInfo = docFields[i].NumberInfo;
                            controlInformation.DateIncomingInfo = docFields[i].DateIncomingInfo;
                            controlInformation.ContentInfo = docFields[i].ContentInfo;
                            controlInformation.KorrespondentInfo = docFields[i].KorrespondentInfo;
                            controlInformation.ExecutorInfo = docFields[i].ExecutorInfo;
                            controlInformation.DateExecutionInfo = docFields[i].DateExecutionInfo;
                            controlInformation.ResolutionInfo = docFields[i].ResolutionInfo;
                            
                            controlReport.ControlInformations.Add(controlInformation);
                        }
                    }
                    else
                    {
                        // Grouped mode flattens the dictionary in the order set by its comparer,
                        // so one executor's rows stay together. Each row is stamped with that
                        // executor's display name, because grouped rows do not carry one
                        // themselves.
                        foreach(KeyValuePair<ExecutorDescription, ExecutorData> pair in dictionary)
                        {
                            for (int i = 0; i < pair.Value.List.Count; ++i)
                            {
                                ControlInformation controlInformation = new ControlInformation();
                                controlInformation.NumberInfo = pair.Value.List[i].NumberInfo;
                                controlInformation.DateIncomingInfo = pair.Value.List[i].DateIncomingInfo;
                                controlInformation.ContentInfo = pair.Value.List[i].ContentInfo;
                                controlInformation.KorrespondentInfo = pair.Value.List[i].KorrespondentInfo;
                                controlInformation.DateExecutionInfo = pair.Value.List[i].DateExecutionInfo;
                                controlInformation.ResolutionInfo = pair.Value.List[i].ResolutionInfo;
                                controlInformation.ExecutorInfo = pair.Key.DisplayName;
                                
                                controlReport.ControlInformations.Add(controlInformation);   
                            }
                        }
                        
                    }

                    // Reset discards the viewer's earlier report, so both data sources are
                    // registered again below. Their names must match the dataset names inside the
                    // RDLC file, or the report cannot bind them.
                    _ReportViewer.Reset();
                    _ReportViewer.ProcessingMode = ProcessingMode.Local;
                    #region Источники данных

                    ReportDataSource rds1 = new ReportDataSource();
                    rds1.Name = "Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlInformation";
                    rds1.Value = ControlInformationBindingSource;

                    ReportDataSource rds2 = new ReportDataSource();
                    rds2.Name = "Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlReport";
                    rds2.Value = ControlReportBindingSource;

                    this._ReportViewer.LocalReport.DataSources.Add(rds1);
                    this._ReportViewer.LocalReport.DataSources.Add(rds2);

                    // The binding sources receive their data after registration: the header goes
                    // to one and the row list to the other.
                    ControlReportBindingSource.DataSource = controlReport;
                    ControlInformationBindingSource.DataSource = controlReport.ControlInformations;
                    #endregion
                }

                // OpenRDLCStream throws when the layout cannot be found. A null stream skips
                // rendering and leaves the data sources set. The stream is disposed once the
                // definition has been loaded.
                using (System.IO.Stream fileContent = OpenRDLCStream())
                {
                    if (fileContent != null)
                    {
                        _ReportViewer.LocalReport.LoadReportDefinition(fileContent);

                        _ReportViewer.LocalReport.Refresh();
                        _ReportViewer.RefreshReport();
                    }    
                }
            }
            catch (Exception ex)
            {
                // The error form gets both the short message and the full exception text, which
                // includes the stack trace.
                FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.TratmentLegalPersonsForm_Name);
            }
        }

        /// <summary>
        /// Each activation runs the base routine first and then preselects the department's inbox
        /// folder, replacing any earlier folder selection.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _InitSourceFolders();
        }

        /// <summary>
        /// Pre-load folder of current department
        /// </summary>
        protected void _InitSourceFolders()
        {
            try
            {
                // The department interface is resolved through the session by module name and
                // interface type name, and the holder is disposed after the inbox OID is read. Any
                // failure leaves the folder selection as it was.
                using (InterfaceHolder<IDepartment> department = new InterfaceHolder<IDepartment>(ObjectHolder.Session, "EDMS", typeof(IDepartment).ToString()))
                {
                    OID inbox = department.Interface.InboxFolder;
                    _SourceFolders.SelectedFolders = new[] { inbox };
                }
            }
            catch (Exception)
            {
                /* поиск не удался - ничего не делаем */
            }
        }

        /// <summary>
        /// Генерирует Поля документа согласно критериям отбора, выбранными в форме
        /// </summary>
        /// <param name="mode">Тип отчёта</param>
        /// <param name="selectedActors">список исполнителей</param>
        /// <param name="docFields">> Информация о документах</param>
        /// <returns>Информация о исполнителях</returns>
        public SortedDictionary<ExecutorDescription, ExecutorData> GenerateDocumentFields(ReportType mode, OID[] selectedActors, out ControlInformation[] docFields)
        {
            // These per-document and per-task values are reset on each pass. isSecond ends each
            // task as whether that task yields a row, and hasValid records whether the current
            // document has already produced a task row.
            string number, dateIncoming, content, korrespondent, executor, dateExecution, resolution;
            bool hasValid, isSecond;
            OID[] tasksOidsArray;
            List<ControlInformation> tempDocFields = new List<ControlInformation>();
            // Compares OIDs with the OID equality comparer rather than the default, so executor
            // OIDs read from tasks can be looked up here by value.
            var employeesOidToDisplayNameDictionary = new Dictionary<OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            {
                // Заполняем employeesDictionary
                OID[] displayNameBaseItems = ObjectHolder.Session.ObjectDataManager.GetChildren(
                                                                                       new[]{EmployeeDictionary.ID}, 
                                                                                       new[] { EmployeeDictionary.Attributes.Employees.Tag},
                                                                                       new TableRestriction(),
                                                                                       true,
                                                                                       true);
                
                // The display names come back as an array parallel to the OIDs, so index n of one
                // belongs to index n of the other, and a duplicate OID keeps its last name. The
                // employee list is read in full without restriction, but it is used only in
                // grouped mode with selected executors.
                var displayNameBaseNames = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayNames(displayNameBaseItems);

                for (var index = 0; index < displayNameBaseItems.Length; index++)
                {
                    employeesOidToDisplayNameDictionary[displayNameBaseItems[index]] = displayNameBaseNames[index];
                }
            }

            // docFields is an out parameter, so it must be assigned before any return; every early
            // exit below leaves it null.
            docFields = null;
            SortedDictionary<ExecutorDescription, ExecutorData> executor2Data = null;
            OID[] folders = _SourceFolders.SelectedFolders;
            // Unlike the message boxes in GenerateReport, an empty folder selection here throws,
            // and the caller's catch block reports it.
            if (folders == null || folders.Length == 0)
            {
                throw new ApplicationException(Resource.NoFoldersSelected);
            }
            // _GetRestriction also sets _DeadlineDate for reminder mode, and the task loop below
            // reads that value, so this call must come first. A null restriction comes from an
            // unrecognised mode.
            TableRestrictionHelper documentRestriction = _GetRestriction(mode);
            if (documentRestriction == null)
            {
                return null;
            }
            // Documents are taken from the Documents attribute of every selected folder and
            // filtered on the server. With no match the method returns null, and docFields stays
            // null.
            OID[] oid = ObjectHolder.Session.ObjectDataManager.GetChildren(folders, new[] { Folder.Attributes.Documents.Tag }, documentRestriction, true, true);
            if (oid.Length == 0)
            {
                return null;
            }

            // Each result row is indexed in the order of the requested tags: 0 is the number, 1
            // the creation date, 2 the content, 3 the correspondent and 4 the task list.
            var reportData = ObjectHolder.Session.ObjectDataManager.GetProperties
            (
                oid,
                new[]
                {
                    PropertyTags.CitizensRequests_Request.PR_REGNUMBER,
                    PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
                    PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_CONTENT,
                    PropertyTags.CitizensRequests_Request.EDMS_FIELD_KORRESPONDENT,
                    DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag
                }
            );
            int count = reportData.Length;
            // Only grouped mode creates the dictionary, ordered by the Comparer instance. The flat
            // modes return null for it and deliver their rows through docFields.
            if (mode == ReportType.ExpiredWithGroupingByExecutor)
            {
                executor2Data = new SortedDictionary<ExecutorDescription, ExecutorData>(new Comparer());    
            }
            // The progress bar's maximum is the document count and its value is the loop index, so
            // it reaches count-1 on the last document before it is hidden.
            _ProgressBar.Visible = true;
            _ProgressBar.Maximum = count;
            for (int i = 0; i < count; ++i)
            {
                number = string.Empty;
                dateIncoming = string.Empty;
                content = string.Empty;
                korrespondent = string.Empty;
                dateExecution = string.Empty;
                resolution = string.Empty;
                executor = string.Empty;
                hasValid = false;
                isSecond = true;
                ControlInformation docF = null;
                _ProgressBar.Value = i;
                // Each field is read only when its value has the expected type. Otherwise it stays
                // empty, so a missing property gives a blank cell.
                if (reportData[i][0].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    number = reportData[i][0].Value.GetstrVal();
                }
                if (reportData[i][1].Value.Discriminator == DS.ptTime.ConstVal)
                {
                    // The creation date is read as a file time and shown in local time.
                    DateTime tmpDate = System.DateTime.FromFileTime(reportData[i][1].Value.GettVal());
                    dateIncoming = tmpDate.ToShortDateString();
                }
                if (reportData[i][2].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    content = reportData[i][2].Value.GetstrVal();
                }
                // The correspondent OID is resolved to a display name with one server call per
                // document. An empty or unspecified OID leaves the cell blank.
                if (reportData[i][3].Value.Discriminator == DS.ptOID.ConstVal)
                {
                    OID tmpO = reportData[i][3].Value.GetoidVal();
                    if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(tmpO))
                    {
                        korrespondent = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(tmpO);
                    }
                }

                // An error value for the task list means the task loop is skipped. The document
                // can still get a row through the fallback after the loop.
                tasksOidsArray = reportData[i][4].Value.Discriminator != DS.ptError.ConstVal ? reportData[i][4].Value.GetMVoidVal() : null;
                if (tasksOidsArray != null)
                {
                    // Task results follow the order of these tags: 0 is the executor, 1 the
                    // planned deadline, 2 the content used as resolution text, 3 the document type
                    // compared with the assigned types, 4 the report date and 5 the actual finish
                    // date.
                    DS.ObjectProperty[][] taskData = ObjectHolder.Session.ObjectDataManager.GetProperties(tasksOidsArray,
                                                                                                          new[]{
                                                                                                              PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR, 
                                                                                                              PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                                                                                                              PropertyTags.CA_Agreement.EDMS_FIELD_DOCUMENT_CONTENT, 
                                                                                                              PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
                                                                                                              PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                                                                                                              PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL
                                                                                                          });
                    // Each task resets the execution fields and starts with isSecond true. Any
                    // filter that rejects the task sets isSecond to false and moves on to the next
                    // task.
                    for (int j = taskData.Length, k = 0; k < j; ++k)
                    {
                        dateExecution = string.Empty;
                        resolution = string.Empty;
                        executor = string.Empty;
                        isSecond = true;
                        // A task whose document type is an OID must appear among the selected
                        // assigned types. If the scan ends without a match, c equals the array
                        // length and the task is skipped. A task without an OID type passes this
                        // filter.
                        if (taskData[k][3].Value.Discriminator == DS.ptOID.ConstVal
                            && _SourceAssignedType.SelectedAssignedTypes != null
                            && _SourceAssignedType.SelectedAssignedTypes.Length != 0)
                        {
                            var oidTask = taskData[k][3].Value.GetoidVal();
                            var c = 0;
                            for (; c < _SourceAssignedType.SelectedAssignedTypes.Length; c++)
                            {
                                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(oidTask, _SourceAssignedType.SelectedAssignedTypes[c]))
                                {
                                    break;
                                }
                            }

                            if (c == _SourceAssignedType.SelectedAssignedTypes.Length)
                            {
                                isSecond = false;
                                continue;
                            }
                        }
                        // A task whose report date or actual finish date came back under its own
                        // requested tag is treated as already reported or finished, and it is
                        // skipped.
                        if (PropertyTag.Equals(taskData[k][4].PropertyTag, PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE) ||
                            PropertyTag.Equals(taskData[k][5].PropertyTag, PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL))
                        {
                            isSecond = false;
                            continue;
                        }

                        // Reminder mode keeps a task only when its deadline is after now and
                        // before _DeadlineDate. For example, a reminder value of 3 set on day D at
                        // 09:00 gives a horizon of day D+4 at 09:00, so a deadline on day D+2 is
                        // kept and one on day D+5 is not. The other modes keep only deadlines that
                        // have already passed.
                        if (taskData[k][1].Value.Discriminator == DS.ptTime.ConstVal)
                        {
                            DateTime deadline = System.DateTime.FromFileTime(taskData[k][1].Value.GettVal()).ToLocalTime();
                            if (mode == ReportType.Reminder)
                            {
                                if (DateTime.Compare(deadline, DateTime.Now) == 1 && DateTime.Compare(this._DeadlineDate, deadline) == 1)
                                {
                                    dateExecution = deadline.ToShortDateString();
                                }
                                else
                                {
                                    isSecond = false;
                                    continue;
                                }
                            }
                            else
                            if (System.DateTime.Compare(System.DateTime.Now, deadline) == 1)
                            {
                                dateExecution = deadline.ToShortDateString();
                            }
                            else
                            {
                                isSecond = false;
                                continue;
                            }
                        }
                        else
                        {
                            // A task without a deadline value is not filtered by date and gets an
                            // empty execution date.
                            dateExecution = string.Empty;
                        }
                        // The resolution cell shows the task's content field when that field is a
                        // string.
                        if (taskData[k][2].Value.Discriminator == DS.ptString8.ConstVal)
                        {
                            resolution = taskData[k][2].Value.GetstrVal();
                        }
                        else
                        {
                            resolution = string.Empty;
                        }
                        // In grouped mode a row object is built for each task before the executor
                        // is known; the executor's name is carried by the dictionary key instead.
                        if (mode == ReportType.ExpiredWithGroupingByExecutor)
                        {
                            docF = new ControlInformation();
                            docF.NumberInfo = number;
                            docF.DateIncomingInfo = dateIncoming;
                            docF.ContentInfo = content;
                            docF.KorrespondentInfo = korrespondent;
                            docF.DateExecutionInfo = dateExecution;
                            docF.ResolutionInfo = resolution;
                        }
                        // With executors selected, only a matching executor counts. The scan sets
                        // isSecond to false on each mismatch and to true on a match, so after the
                        // loop it is true only when the executor was found.
                        if (taskData[k][0].Value.Discriminator == DS.ptOID.ConstVal)
                        {
                            OID tmpO = taskData[k][0].Value.GetoidVal();
                            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(tmpO))
                            {
                                if ((selectedActors != null) && (selectedActors.Length > 0))
                                {
                                    for (int n = 0; n < selectedActors.Length; ++n)
                                    {
                                        if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(tmpO, selectedActors[n]))
                                        {
                                            // Grouped mode takes the name from the preloaded
                                            // employee map, using an empty name when the executor
                                            // is not in it, and files the row under that executor.
                                            if (mode == ReportType.ExpiredWithGroupingByExecutor)
                                            {
                                                string displayNameOfTmp;
                                                if (!employeesOidToDisplayNameDictionary.TryGetValue(tmpO, out displayNameOfTmp))
                                                {
                                                    displayNameOfTmp = string.Empty;
                                                }
                                                
                                                var descr = new ExecutorDescription(tmpO, displayNameOfTmp);
                                                _AddValueToDictionary(executor2Data, descr, docF);
                                            }
                                            else
                                            {
                                                isSecond = true;
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            isSecond = false;
                                        }
                                    }
                                }
                                else
                                if (mode == ReportType.ExpiredWithGroupingByExecutor)
                                {
                                    // With no executors selected, grouped mode files every task
                                    // under its executor and fetches the display name from the
                                    // server for each task.
                                    string executorDisplayName = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(tmpO);
                                    var descr2 = new ExecutorDescription(tmpO, executorDisplayName);
                                    _AddValueToDictionary(executor2Data, descr2, docF);
                                }
                                // The flat modes show the executor's name only for tasks that
                                // passed the executor filter.
                                if ((mode != ReportType.ExpiredWithGroupingByExecutor) && isSecond)
                                {
                                    executor = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(tmpO);
                                }
                                else
                                {
                                    executor = string.Empty;
                                }
                            }
                            else
                            {
                                // A task without an executor keeps isSecond true. In the flat
                                // modes it still yields a row with an empty executor cell; in
                                // grouped mode it is not filed at all.
                                executor = string.Empty;
                            }
                        }
                        else
                        {
                            executor = string.Empty;
                        }
                        // The flat modes add one row for each surviving task, and hasValid then
                        // suppresses the document-level fallback row.
                        if ((mode != ReportType.ExpiredWithGroupingByExecutor) && isSecond)
                        {
                            var docF2 = new ControlInformation();
                            docF2.NumberInfo = number;
                            docF2.DateIncomingInfo = dateIncoming;
                            docF2.DateExecutionInfo = dateExecution;
                            docF2.ContentInfo = content;
                            docF2.KorrespondentInfo = korrespondent;
                            docF2.ExecutorInfo = executor;
                            docF2.ResolutionInfo = resolution;
                            tempDocFields.Add(docF2);
                            hasValid = true;
                        }
                    }

                }
                // Every task iteration either adds a row or leaves isSecond false. So in a flat
                // mode this fallback fires only for a document whose task list was missing or
                // empty, and the row then has blank execution, executor and resolution cells.
                if ((!hasValid) && (mode != ReportType.ExpiredWithGroupingByExecutor) && isSecond)
                {
                    var docF2 = new ControlInformation();
                    docF2.NumberInfo = number;
                    docF2.DateIncomingInfo = dateIncoming;
                    docF2.DateExecutionInfo = dateExecution;
                    docF2.ContentInfo = content;
                    docF2.KorrespondentInfo = korrespondent;
                    docF2.ExecutorInfo = executor;
                    docF2.ResolutionInfo = resolution;
                    tempDocFields.Add(docF2);
                }
            }
            _ProgressBar.Visible = false;

            // An empty row list is returned as null so that GenerateReport can tell nothing was
            // found.
            if (tempDocFields.Count == 0)
                docFields = null;
            else
                docFields = tempDocFields.ToArray();
            return executor2Data;
        }

        private TableRestrictionHelper _GetRestriction(ReportType mode)
        {
            // The creation date must fall within the picker range, with both ends inclusive. The
            // picker values are used as they are, including any time part.
            PropertyRestrictionHelper fromDate = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, this._DateTimePickerBeginOfPeriod.Value, DS.relopGE.ConstVal);
            PropertyRestrictionHelper toDate = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, this._DateTimePickerEndOfPeriod.Value, DS.relopLE.ConstVal);
            
            // The existence test on the closed date is wrapped in two table restrictions with
            // numeric codes, and the result forms the document condition used in the final AND.
            ExistRestrictionHelper notClosedDocument = new ExistRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CLOSED);
            TableRestrictionHelper uncloseDocument = new TableRestrictionHelper(8, new IRestrictionHelper[] { notClosedDocument });

            TableRestrictionHelper activeNotClosedDocument = new TableRestrictionHelper(2, new IRestrictionHelper[] { uncloseDocument });
            SubRestrictionHelper activeTaskSub = null;
            // ReportType is mapped to a case number first. Any value not listed leaves -1 and
            // falls to the default branch.
            int docCase = -1;
            switch ((ReportType)mode)
            {
                case ReportType.Reminder:
                    docCase = 0;
                    break;
                case ReportType.ExpiredWithGroupingByExecutor:
                    docCase = 1;
                    break;
                case ReportType.Expired:
                    docCase = 2;
                    break;
            }
            switch (docCase)
            {
                case 0:
                    // The reminder horizon is now plus the up-down value plus one day, stored in
                    // _DeadlineDate for the row loop. Tasks must be active, not reported and due
                    // between now and that horizon, both ends inclusive.
                    this._DeadlineDate = DateTime.Now.AddDays((decimal.ToDouble(this._NumericUpDownDeadlineReminders.Value) + 1d));
                    {
                        PropertyRestrictionHelper deadlineOfTaskCompleteFrom = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, System.DateTime.Now, DS.relopGE.ConstVal);
                        PropertyRestrictionHelper deadlineOfTaskCompleteTo = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, this._DeadlineDate, DS.relopLE.ConstVal);
                        TableRestrictionHelper activeNotCloseTasks = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
											{
												deadlineOfTaskCompleteFrom, 
                                                deadlineOfTaskCompleteTo, CommonRestricts.GetRestrictActiveTask(), CommonRestricts.GetRestrictNonReportedTask()
											});
                        // The task condition is applied to the tasks referenced by each document's
                        // execution attribute.
                        activeTaskSub = new SubRestrictionHelper(DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag, activeNotCloseTasks);
                    }
                    break;
                case 1:
                case 2:
                    {
                        // Both expired modes share one condition: active, not reported tasks whose
                        // deadline is at or before now.
                        PropertyRestrictionHelper deadlineOfTaskComplete = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, System.DateTime.Now, DS.relopLE.ConstVal);
                        TableRestrictionHelper activeNotCloseTasks = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
											{
												deadlineOfTaskComplete, CommonRestricts.GetRestrictActiveTask(), CommonRestricts.GetRestrictNonReportedTask()
											});
                        activeTaskSub = new SubRestrictionHelper(DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag, activeNotCloseTasks);
                    }
                    break;
                default:
                    // An unrecognised mode shows the no-records message and yields null, which
                    // makes GenerateDocumentFields return null.
                    System.Windows.Forms.MessageBox.Show(this, Resource.NoFindedRecords, Resource.ReportFormOptions_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    break;
            }
            if (activeTaskSub == null)
            {
                return null;
            }
            // All four conditions must hold for a document to be returned: inside the period,
            // matching the closed-date condition and having at least one qualifying task.
            return new TableRestrictionHelper(DS.resAND.ConstVal,
                new IRestrictionHelper[] 
                        { fromDate, toDate, activeNotClosedDocument, activeTaskSub });
        }

        /// <summary>
        /// Добавление в словарь элемента (либо ключа отдельно, либо ключа и значения)
        /// </summary>
        /// <param name="executor2data">Словарь с исполнителем и специальной структурой данных</param>
        /// <param name="executorDescription">Ключ для словаря</param>
        /// <param name="controlInformation">Значение для словаря</param>
        private void _AddValueToDictionary(SortedDictionary<ExecutorDescription, ExecutorData> executor2data, ExecutorDescription executorDescription, ControlInformation controlInformation)
        {
            ExecutorData executorData;

            // The executor is looked up with the dictionary's comparer, so executors it treats as
            // equal share one list, and a missing key gets a new ExecutorData. The row is appended
            // in call order, so each executor's rows keep document order. Writing the entry back
            // makes sure a newly created ExecutorData is stored under its key.
            if (!executor2data.TryGetValue(executorDescription, out executorData))
            {
                executorData = new ExecutorData();
            }
            executorData.List.Add(controlInformation);
            executor2data[executorDescription] = executorData;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ReportDataSource rds1 = new ReportDataSource();
            ReportDataSource rds2 = new ReportDataSource();

            rds1.Name = "Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlInformation";
            rds1.Value = null;
            rds2.Name = "Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlReport";
            rds2.Value = null;

            this._ReportViewer.LocalReport.DataSources.Add(rds1);
            this._ReportViewer.LocalReport.DataSources.Add(rds2);
 
            this._GroupBoxReportingPeriod.Text = Resources.GroupBoxReportingPeriodName;
            this._LabelBeginOfPeriod.Text = Resources.LabelBeginOfPeriodText;
            this._LabelEndOfPeriod.Text = Resources.LabelEndOfPeriodText;
        }
        #endregion

    }
}
