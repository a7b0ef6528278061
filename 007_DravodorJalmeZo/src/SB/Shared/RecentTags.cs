/*
 * Looks up, once per session, the platform property tags and category OIDs that the
 * document-management code reads and writes, and hands them out through many typed interfaces.
 * GetInstance keeps one instance per session identifier in a static dictionary under a lock.
 * Getters that return a tag or category OID first run _InitializeTags, directly or through another
 * property. That method resolves 24 category names, fetches one row of property names per category
 * in a single batch call, throws if any returned tag is empty, and copies tags from fixed row and
 * column positions into fields. The folder OIDs behind _GetSubsystemsProps are read later from one
 * service folder's properties, after the tags exist.
 */
namespace Dravodor.JalmeZo.SB.Shared
{
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.Solutions.Shared.Interfaces;
    using Dravodor.JalmeZo.SB.Shared.Interfaces;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Implements twelve interfaces, and many explicit members forward to a public property of the
    /// same meaning, so one field can back several interface members; for example the tag behind
    /// EDMS_FIELD_EXECUTORS also answers IUserPropertiesInfo.PersonalWorkersList.
    /// </summary>
    public class RecentTags : IBasicPropertiesInfo, IFolderPropertiesInfo, IUserPropertiesInfo, ITaskPropertiesInfo, IResolutionPropertiesInfo, IDepartmentPropertiesInfo, IUsersSubsystem, IProjectsSubsystem, IUserTaskSubsystemPropertiesInfo, IUserProjectSubsystemPropertiesInfo, INumeratorPropertiesInfo, IRegistrationRecordPropertiesInfo
    {
        /// <summary>
        /// This is one cache per session, keyed by IJalmeZoSession.UniqueInstanceIdentifier.
        /// Entries are never removed, so an instance lives as long as the process.
        /// </summary>
        private static Dictionary<Guid, RecentTags> _RecentTagss = new Dictionary<Guid, RecentTags>();
        /// <summary>
        /// Taken from the wrapping session in the constructor; its ObjectDataManager serves every
        /// category, tag and folder-property lookup in this class.
        /// </summary>
        protected ISession _Session;      // Ссылка на Session
        protected IJalmeZoSession _SessionJalmeZo;

        /// <summary>
        /// Set to true only as the last step of _InitializeTags, so a lookup that throws leaves it
        /// false and the next getter call repeats the whole lookup from the start.
        /// </summary>
        private bool _TagsInitialized;

        protected DS.OID _DepartmentCategoryID;
        /// <summary>
        /// Public field with no getter around it, so read directly it holds the default OID until
        /// some getter has triggered _InitializeTags.
        /// </summary>
        public DS.OID _RegistrationRecordCategoryID;
        /// <summary>
        /// Each TPropertyTag field is filled by _InitializeTags from one cell of the batch result;
        /// the names in the lookup arrays, not these field names, decide which platform property a
        /// field holds.
        /// </summary>
        protected DS.TPropertyTag _EDMS_FIELD_DOCUMENT_CREATION_FOLDER;
        protected DS.TPropertyTag _EDMS_FIELD_DOCUMENT_CREATION_CATEGORY;
        protected DS.TPropertyTag _UNIQ_NAME_TAG;
        protected DS.TPropertyTag _PR_DISPLAY_NAME;
        protected DS.TPropertyTag _OBJECT_OID;
        protected DS.TPropertyTag _OBJECT_CATEGORY;
        protected DS.TPropertyTag _PARENT;
        protected DS.TPropertyTag _ATTACHED_FILES;
        protected DS.OID _TaskTypeIDStandart;
        protected DS.OID _ResolutionCategoryID;
        protected DS.TPropertyTag _EDMS_RESOLUTION;
        protected DS.TPropertyTag _EDMS_FIELD_DOCUMENT_CONTENT;
        protected DS.OID _TaskCategoryID;
        protected DS.TPropertyTag _DOCUMENTS_TAG;
        private DS.TPropertyTag _SUBFOLDERS;
        /// <summary>
        /// Holds the tag named "PersonalWorkersList" in the "JalmeZo.Business logic.User.Task
        /// Subsystem" category, not the "EDMS_FIELD_EXECUTORS" name listed in the worker category's
        /// row.
        /// </summary>
        protected DS.TPropertyTag _EDMS_FIELD_EXECUTORS;
        protected DS.TPropertyTag _EDMS_FIELD_GENDER;
        private DS.TPropertyTag _UserGroup;
        private DS.TPropertyTag _MultiSelectUsers;
        /// <summary>
        /// Filled from the "PR_DISPLAY_NAME" property of the task-type category, which is a
        /// different tag from the object display name in _PR_DISPLAY_NAME.
        /// </summary>
        private DS.TPropertyTag _TaskTypeName;
        private DS.TPropertyTag _ShowInTaskMaster;
        private DS.TPropertyTag _ShowLinkedDocument;
        private DS.TPropertyTag _ExecutorReportRequired;
        protected DS.TPropertyTag _EDMS_FIELD_CHILD_DEPARTMENTS;
        protected DS.TPropertyTag _UsedNumerators;
        protected DS.TPropertyTag _EDMS_FIELD_DATE_CREATION;
        protected DS.TPropertyTag _EDMS_FIELD_DATE_EXAMINATION;
        protected DS.TPropertyTag _EDMS_FIELD_DATE_FINISH_DEADLINE;
        protected DS.TPropertyTag _EDMS_FIELD_DATE_FINISH_DEADLINE_REAL;
        protected DS.TPropertyTag _EDMS_FIELD_DOC_TYPE;
        protected DS.TPropertyTag _EDMS_FIELD_EXECUTOR;
        protected DS.TPropertyTag _EDMS_FIELD_EXECUTOR_REPORT;
        protected DS.TPropertyTag _EDMS_FIELD_LINKED_DOCUMENTS;
        protected DS.TPropertyTag _EDMS_FIELD_MARK;
        protected DS.TPropertyTag _EDMS_FIELD_NOTE;
        protected DS.TPropertyTag _EDMS_FIELD_PREVIOUS_TASKS;
        protected DS.TPropertyTag _EDMS_FIELD_REPORT_DATE;
        protected DS.TPropertyTag _EDMS_FIELD_WORKER;
        protected DS.TPropertyTag _PR_SUBJECT;
        protected DS.TPropertyTag _PR_SENDER_NAME;
        protected DS.TPropertyTag _EDMS_FIELD_LINKED_DOCUMENT;
        protected DS.TPropertyTag _EDMS_FIELD_DOCUMENT_EXECUTION;
        protected DS.TPropertyTag _DocumentRegistration;
        private DS.TPropertyTag _EDMS_FIELD_INITIATOR_CLOSED;
        private DS.TPropertyTag _EDMS_FIELD_DATE_CLOSED;
        private DS.TPropertyTag _EDMS_FIELD_CONTROL;
        private DS.TPropertyTag _EDMS_FIELD_CONTROL_TERMS;
        protected DS.TPropertyTag _AuxilaryFoldersRoot;
        protected DS.TPropertyTag _Number;
        protected DS.TPropertyTag _ReservedNumbers;
        protected DS.TPropertyTag _PriorityNumbers;
        protected DS.TPropertyTag _DocumentsTypes;
        protected DS.TPropertyTag _DateCreation;
        /// <summary>
        /// _Department, _Registrator and _RegNumber come from the registration-record category,
        /// where the registrator is the property named "EDMS_FIELD_WORKER" and the number is
        /// "PR_REGNUMBER".
        /// </summary>
        protected DS.TPropertyTag _Department;
        protected DS.TPropertyTag _Registrator;
        protected DS.TPropertyTag _RegNumber;
        protected DS.TPropertyTag _DesignedDocumentTypes;
        protected DS.TPropertyTag _PR_EMAIL_ADDRESS;
        private DS.TPropertyTag _EDMS_FIELD_AGREEMENTS;
        private DS.TPropertyTag _EDMS_FIELD_LINKED_TASK;
        private DS.TPropertyTag _EDMS_FIELD_LINK_TO_CREATED_DOCUMENT;

        protected DS.TPropertyTag _EDMS_FIELD_AGREEMENT_RESULT;

        protected DS.TPropertyTag _TaskArchiveTag;
        protected DS.OID _TaskArhiveFolder;

        /// <summary>
        /// Set by _DetectTaskDictionaries once it has made sure the tags are loaded.
        /// </summary>
        protected bool _TaskDictionariesDetected;
        protected DS.OID _TaskArchiveFolderID;

        private DS.TPropertyTag _DepartmentInheritFolders;   // Флаг, определяющий необходимость распространения папки на вложенные объекты подразделения
        /// <summary>
        /// Fixed OID of the service folder whose properties _GetSubsystemsProps reads to learn the
        /// archive folder OIDs.
        /// </summary>
        protected DS.OID _SERVICE_FOLDER_ID = OID.FromString("000000001C37AE706A104708BF75AED7BE4B0501");
        /// <summary>
        /// Set only after all three folder OIDs have been read and their tags checked; a throw on
        /// the way leaves it false, so the next call retries the read.
        /// </summary>
        protected bool _SubsystemPropsDetected;
        protected DS.OID _AuxilaryFoldersRootFolder;
        /// <summary>
        /// These two fields and _TaskArchiveTag are property tags, while the matching *FolderID
        /// fields are OID values read through those tags from the service folder.
        /// </summary>
        protected DS.TPropertyTag _ProjectsArchiveFolderIDTag;
        protected DS.TPropertyTag _ProjectsSignedArchiveFolderIDTag;
        protected DS.OID _ProjectsArchiveFolderID;
        protected DS.OID _ProjectsSignedArchiveFolderID;
        protected DS.TPropertyTag _DesignedDocTypes;
        protected DS.TPropertyTag _TaskInboxTag;
        protected DS.TPropertyTag _TaskInboxFinishedTag;
        protected DS.TPropertyTag _TaskOutBoxTag;
        protected DS.TPropertyTag _TaskOutBoxFinishedTag;
        protected DS.TPropertyTag _ProjectsFolderTag;
        protected DS.TPropertyTag _ProjectsSignedFolderTag;


        #region Constructors

        /// <summary>
        /// Private so instances come only from GetInstance; it makes no server call, leaving every
        /// tag unset until the first getter runs _InitializeTags.
        /// </summary>
        private RecentTags(IJalmeZoSession session)
        {
            _SessionJalmeZo = session;
            _Session = _SessionJalmeZo.Session;
        }

        /// <summary>
        /// Returns the cached instance for the session's UniqueInstanceIdentifier or creates and
        /// stores one. Two sessions with the same identifier share one instance, which keeps the
        /// session passed by the first call. curSession must not be null, since its identifier is
        /// read first.
        /// </summary>
        public static RecentTags GetInstance(IJalmeZoSession curSession)
        {
            // The lock covers both the lookup and the insert, so concurrent first calls for one
            // identifier still end with a single stored instance that all of them receive.
            lock (_RecentTagss)
            {
                RecentTags outValue;
                if (_RecentTagss.TryGetValue(curSession.UniqueInstanceIdentifier, out outValue))
                {
                    return outValue;
                }
                outValue = new RecentTags(curSession);
                _RecentTagss[curSession.UniqueInstanceIdentifier] = outValue;
                return outValue;
            }
        }
        #endregion

        /// <summary>
        /// Поле результата согласования
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_AGREEMENT_RESULT
        {
            // Runs the lazy lookup first; once one run has finished, this is only a flag check
            // before the field is returned.
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_AGREEMENT_RESULT;
            }
        }

        /// <summary>
        /// Поле согласования задачи
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_AGREEMENTS
        {
            // The tag is column 0 of the row looked up in the
            // "Dravodor.Document.CA.DocumentProject" category.
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_AGREEMENTS;
            }
        }

        public DS.TPropertyTag EDMS_FIELD_LINKED_TASK
        {
            // Column 3 of the same DocumentProject row, the name "EDMS_FIELD_LINKED_TASK".
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_LINKED_TASK;
            }
        }

        /// <summary>
        /// Performs the one-time lookup behind all tag getters. It sends the category names to
        /// FindCategories, then sends the resulting OIDs with a parallel array of name rows to
        /// GetPropertyTags, checks that no returned tag is empty and copies cells into fields. The
        /// error message pairs row i with category i, so each row is treated as belonging to the
        /// category at the same index. When a previous run has finished it returns at once.
        /// </summary>
        protected void _InitializeTags()
        {
            if (!_TagsInitialized)
            {
                // 24 names; their positions matter twice, for the catIDs indexes read below and
                // for pairing with the rows of var_names_all at the same index.
                string[] categoriesNames = new string[] { "JalmeZo.System.Object", "JalmeZo.Business logic.Folder", "JalmeZo.System.User", "Dravodor.Document.CA.Worker", "Dravodor.Document.CA.Task", "JalmeZo.Business logic.Document", "Dravodor.Document.SB.Resolution", "Dravodor.Document.CA.IncomingLetter", "Dravodor.Document.SB.DocType", "JalmeZo.Business logic.Department", "JalmeZo.Business logic.Task Subsystem", "JalmeZo.Business logic.User Subsystem", "JalmeZo.Business logic.Project Subsystem", "JalmeZo.Business logic.User.Task Subsystem", "JalmeZo.Business logic.User.Project Subsystem", "JalmeZo.Business logic.Numerator", "JalmeZo.Business logic.Registration record", "JalmeZo.Business logic.Department.EDMS", "JalmeZo.Business logic.Task Subsystem.Task Type", "JalmeZo.Business logic.Project Subsystem.Created document types dictionary", "Dravodor.Document.CA.DocumentProject", "Dravodor.Document.CA.Agreement", "Dravodor.Document.CA.OutgoingLetter", "IPM.Dravodor.Document.11576656" };
                // The var_names_* suffixes do not follow row order; each array's row index is its
                // position in var_names_all, so var_names_6 is row 22 and var_names_23 is row 23.
                string[] var_names_6 = new string[] { "EDMS_FIELD_GENDER" };
                string[] var_names_0 = new string[] { "Display name", "Identifier", "Category", "Parent" };
                string[] var_names_1 = new string[] { "Documents", "Folders", "Unique name" };
                string[] var_names_2 = new string[] { "PR_EMAIL_ADDRESS", "EDMS_FIELD_BIRTHDAY", "EDMS_FIELD_JOB_POSITION", "EDMS_FIELD_ADDRESS_HOME", "EDMS_FIELD_PERSONAL_ID_CODE", "EDMS_FIELD_EXECUTORS", "EDMS_FIELD_PASSPORT", "EDMS_FIELD_GENDER", "EDMS_FIELD_DIC_SYSTEM_USER", "EDMS_FIELD_NOTE", "EDMS_FIELD_MARTIAL_STATUS", "EDMS_FIELD_SPECIAL_FOLDERS", "EDMS_FIELD_PHONE", "EDMS_FIELD_DEPARTMENT" };
                string[] var_names_23 = new string[] { "PR_EMAIL_ADDRESS" };
                string[] var_names_17 = new string[] { "Auxilary folder" };
                string[] var_names_3 = new string[] { "EDMS_FIELD_WORKER", "EDMS_FIELD_DATE_EXAMINATION", "EDMS_FIELD_REPORT_DATE", "EDMS_FIELD_DATE_CREATION", "EDMS_FIELD_EXECUTOR", "EDMS_FIELD_EXECUTOR_REPORT", "EDMS_FIELD_DATE_FINISH_DEADLINE", "EDMS_FIELD_PREVIOUS_TASKS", "EDMS_FIELD_NOTE", "EDMS_FIELD_LINKED_DOCUMENTS", "PR_SUBJECT", "EDMS_FIELD_DOC_TYPE", "EDMS_FIELD_DATE_FINISH_DEADLINE_REAL", "EDMS_FIELD_LINKED_DOCUMENT" };
                string[] var_names_4 = new string[] { "Attached files" };
                string[] var_names_5 = new string[] { "EDMS_FIELD_DOCUMENT_CONTENT" };
                string[] var_names_7 = new string[] { "EDMS_RESOLUTION", "EDMS_FIELD_DOCUMENT_EXECUTION", "Document registration", "EDMS_FIELD_INITIATOR_CLOSED", "EDMS_FIELD_DATE_CLOSED", "EDMS_FIELD_CONTROL", "EDMS_FIELD_CONTROL_TERMS", "PR_SENDER_NAME" };
                // Properties of the document, which was used to create the current one
                string[] var_names_8 = new string[] { "EDMS_FIELD_DOCUMENT_CREATION_FOLDER", "EDMS_FIELD_DOCUMENT_CREATION_CATEGORY" };
                string[] var_names_18 = new string[] { "TaskArchive" };
                string[] var_names_9 = new string[] { "Departments", "Inherit folders" };
                string[] var_names_16 = new string[] { "Auxilary folders root" };
                string[] var_names_12 = new string[] { "Projects archive", "Projects signed archive", "Designed document types" };
                string[] var_names_19 = new string[] { "PersonalWorkersList", "TaskInbox", "TaskInboxFinished", "TaskOutBox", "TaskOutBoxFinished" };
                string[] var_names_14 = new string[] { "Projects", "Projects signed" };
                string[] var_names_15 = new string[] { "Number", "Reserved numbers", "Priority numbers", "Documents types" };
                string[] var_names_13 = new string[] { "EDMS_FIELD_DATE_CREATION", "Department", "EDMS_FIELD_WORKER", "PR_REGNUMBER" };
                string[] var_names_17_1 = new string[] { "Used numerators" };
                string[] var_names_19_1 = new string[] { "Designed document types" };
                string[] var_names_18_1 = new string[] { "User group", "MultiSelectUsers", "PR_DISPLAY_NAME", "Show in task master", "Show linked document", "ExecutorReportRequired" };
                string[] var_names_20 = new string[] { "EDMS_FIELD_AGREEMENTS", "Base task", "EDMS_FIELD_LINK_TO_CREATED_DOCUMENT", "EDMS_FIELD_LINKED_TASK" };
                string[] var_names_21 = new string[] { "EDMS_FIELD_AGREEMENT_RESULT" };
                // Row order with its category: 0 Object, 1 Folder, 2 User (var_names_17), 3 Worker
                // (var_names_2), 4 Task (var_names_3), 5 Document, 6 Resolution, 7 IncomingLetter,
                // 8 DocType, 9 Department, 10 Task Subsystem, 11 User Subsystem, 12 Project
                // Subsystem, 13 User.Task Subsystem, 14 User.Project Subsystem, 15 Numerator, 16
                // Registration record, 17 Department.EDMS, 18 Task Type, 19 Created document types
                // dictionary, 20 DocumentProject, 21 Agreement, 22 OutgoingLetter, 23 the last
                // entry of categoriesNames.
                string[][] var_names_all = new string[][] { var_names_0, var_names_1, var_names_17, var_names_2, var_names_3, var_names_4, var_names_5, var_names_7, var_names_8, var_names_9, var_names_18, var_names_16, var_names_12, var_names_19, var_names_14, var_names_15, var_names_13, var_names_17_1, var_names_18_1, var_names_19_1, var_names_20, var_names_21, var_names_6, var_names_23 };

                // Получаем теги для методов, которые еще по умолчанию отсутствуют!
                DS.OID[] catIDs = _Session.ObjectDataManager.CategoriesManager.FindCategories(categoriesNames);
                // These indexes point into categoriesNames, not into var_names_all. Index 4 is
                // "Dravodor.Document.CA.Task", 6 is "Dravodor.Document.SB.Resolution", 9 is
                // "JalmeZo.Business logic.Department" and 16 is "JalmeZo.Business
                // logic.Registration record". Editing categoriesNames moves these IDs.
                _TaskCategoryID = catIDs[4];
                _ResolutionCategoryID = catIDs[6];
                _DepartmentCategoryID = catIDs[9];
                _RegistrationRecordCategoryID = catIDs[16];

                // The code below treats the result as shaped like var_names_all, with
                // temp_arr[row][column] as the tag for var_names_all[row][column]; every
                // assignment further down depends on that shape.
                DS.TPropertyTag[][] temp_arr = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(catIDs, var_names_all, true);

                // 0. Пройдемся по теограм, на предмет отсутствующих значений
                for (int cat_i = 0; cat_i < var_names_all.Length; cat_i++)
                {
                    // A null row is passed over by this check.
                    if (temp_arr[cat_i] != null)
                    {
                        for (int tag_i = 0; tag_i < temp_arr[cat_i].Length; tag_i++)
                        {
                            // An empty tag aborts the run before any field is assigned and before
                            // the flag is set. Every row is checked, so a name must exist in its
                            // category even if no field is copied from it. For example, if the
                            // folder category lacked "Unique name", the message would read "Тег не
                            // получен для JalmeZo.Business logic.Folder:Unique name".
                            if (PropertyTag.IsEmpty(temp_arr[cat_i][tag_i]))
                            {
                                string strExceptionMessage = categoriesNames[cat_i] + ":" + var_names_all[cat_i][tag_i];
                                throw new Exception("Тег не получен для " + strExceptionMessage);
                            }
                        }
                    }
                }

                // 1. Для Solution "Задачи" (Task)
                _TaskArchiveTag = temp_arr[10][0];
                _EDMS_FIELD_EXECUTORS = temp_arr[13][0];
                _TaskInboxTag = temp_arr[13][1];
                _TaskInboxFinishedTag = temp_arr[13][2];
                _TaskOutBoxTag = temp_arr[13][3];
                _TaskOutBoxFinishedTag = temp_arr[13][4];
                _ProjectsArchiveFolderIDTag = temp_arr[12][0];
                _ProjectsSignedArchiveFolderIDTag = temp_arr[12][1];
                _DesignedDocTypes = temp_arr[12][2];
                _ProjectsFolderTag = temp_arr[14][0];
                _ProjectsSignedFolderTag = temp_arr[14][1];
                // Row 15, looked up in the numerator category, is read at columns 0 to 3 in the
                // order of var_names_15.
                _Number = temp_arr[15][0];
                _ReservedNumbers = temp_arr[15][1];
                _PriorityNumbers = temp_arr[15][2];
                _DocumentsTypes = temp_arr[15][3];
                // Row 16 is var_names_13 in the registration-record category: creation date,
                // department, the worker field used as registrator, and PR_REGNUMBER, in that
                // column order.
                _DateCreation = temp_arr[16][0];
                _Department = temp_arr[16][1];
                _Registrator = temp_arr[16][2];
                _RegNumber = temp_arr[16][3];

                // теги
                _UNIQ_NAME_TAG = temp_arr[1][2];
                _PR_DISPLAY_NAME = temp_arr[0][0];
                _OBJECT_OID = temp_arr[0][1];
                _OBJECT_CATEGORY = temp_arr[0][2];
                _PARENT = temp_arr[0][3];
                _DOCUMENTS_TAG = temp_arr[1][0];
                _SUBFOLDERS = temp_arr[1][1];
                // Row 4 fields are assigned out of column order, but each index matches
                // var_names_3: column 3 is "EDMS_FIELD_DATE_CREATION" and column 12 is
                // "EDMS_FIELD_DATE_FINISH_DEADLINE_REAL", for instance.
                _EDMS_FIELD_DATE_CREATION = temp_arr[4][3];
                _EDMS_FIELD_DATE_EXAMINATION = temp_arr[4][1];
                _EDMS_FIELD_DATE_FINISH_DEADLINE = temp_arr[4][6];
                _EDMS_FIELD_DATE_FINISH_DEADLINE_REAL = temp_arr[4][12];
                _EDMS_FIELD_DOC_TYPE = temp_arr[4][11];
                _EDMS_FIELD_EXECUTOR = temp_arr[4][4];
                _EDMS_FIELD_EXECUTOR_REPORT = temp_arr[4][5];
                _EDMS_FIELD_LINKED_DOCUMENTS = temp_arr[4][9];
                _EDMS_FIELD_NOTE = temp_arr[4][8];
                _EDMS_FIELD_PREVIOUS_TASKS = temp_arr[4][7];
                _EDMS_FIELD_REPORT_DATE = temp_arr[4][2];
                _EDMS_FIELD_WORKER = temp_arr[4][0];
                _PR_SUBJECT = temp_arr[4][10];
                _ATTACHED_FILES = temp_arr[5][0];
                // Row 7 is var_names_7 in the IncomingLetter category; its eight columns are
                // spread over this block and the lines below, ending with PR_SENDER_NAME at column
                // 7.
                _EDMS_FIELD_DOCUMENT_EXECUTION = temp_arr[7][1];
                _EDMS_RESOLUTION = temp_arr[7][0];
                _DocumentRegistration = temp_arr[7][2];
                // Row 6 looks up "EDMS_FIELD_DOCUMENT_CONTENT" in the resolution category.
                _EDMS_FIELD_DOCUMENT_CONTENT = temp_arr[6][0];
                _EDMS_FIELD_DOCUMENT_CREATION_FOLDER = temp_arr[8][0];
                _EDMS_FIELD_DOCUMENT_CREATION_CATEGORY = temp_arr[8][1];
                // Row 9 column 0 is the name "Departments", which backs the child-departments tag.
                _EDMS_FIELD_CHILD_DEPARTMENTS = temp_arr[9][0];
                _DepartmentInheritFolders = temp_arr[9][1];
                _EDMS_FIELD_LINKED_DOCUMENT = temp_arr[4][13];
                // Row 17 looks up "Used numerators" in "JalmeZo.Business logic.Department.EDMS",
                // not in the department category of row 9.
                _UsedNumerators = temp_arr[17][0];
                _EDMS_FIELD_DATE_CLOSED = temp_arr[7][4];
                _EDMS_FIELD_INITIATOR_CLOSED = temp_arr[7][3];
                // Row 19 comes from the created-document-types dictionary;
                // IProjectsSubsystem.DesignedDocTypes returns a different tag, row 12 column 2,
                // with the same name in the project-subsystem category.
                _DesignedDocumentTypes = temp_arr[19][0];
                // Row 18 is var_names_18_1 in the task-type category; its column 2,
                // "PR_DISPLAY_NAME", becomes _TaskTypeName rather than the object display name
                // from row 0.
                _UserGroup = temp_arr[18][0];
                _MultiSelectUsers = temp_arr[18][1];
                _TaskTypeName = temp_arr[18][2];
                _ShowInTaskMaster = temp_arr[18][3];
                _ShowLinkedDocument = temp_arr[18][4];
                _ExecutorReportRequired = temp_arr[18][5];
                _EDMS_FIELD_CONTROL = temp_arr[7][5];
                _EDMS_FIELD_CONTROL_TERMS = temp_arr[7][6];
                // Row 20 is var_names_20, whose names run "EDMS_FIELD_AGREEMENTS", "Base task",
                // "EDMS_FIELD_LINK_TO_CREATED_DOCUMENT", "EDMS_FIELD_LINKED_TASK". The fields are
                // assigned from columns 0, 3 and 2, so these three lines must change together with
                // that array.
                _EDMS_FIELD_AGREEMENTS = temp_arr[20][0];
                _EDMS_FIELD_LINKED_TASK = temp_arr[20][3];
                _EDMS_FIELD_LINK_TO_CREATED_DOCUMENT = temp_arr[20][2];
                // Rows 21, 22 and 23 each hold one name, so only column 0 exists: agreement result
                // from the Agreement category, gender from the OutgoingLetter category and e-mail
                // address from the last category in the list.
                _EDMS_FIELD_AGREEMENT_RESULT = temp_arr[21][0];
                _EDMS_FIELD_GENDER = temp_arr[22][0];
                _PR_SENDER_NAME = temp_arr[7][7];
                _PR_EMAIL_ADDRESS = temp_arr[23][0];

                // Reached only when every checked cell was non-empty, so on success the lookup
                // runs once per instance.
                _TagsInitialized = true;
            }
        }

        /// <summary>
        /// Пользователь, участвующий в задачах
        /// </summary>
        public DS.TPropertyTag UserGroup
        {
            get
            {
                _InitializeTags();
                return _UserGroup;
            }
        }

        /// <summary>
        /// Несколько пользователей, участвующих в задачах
        /// </summary>
        public DS.TPropertyTag MultiSelectUsers
        {
            get
            {
                _InitializeTags();
                return _MultiSelectUsers;
            }
        }

        /// <summary>
        /// Название типа задачи
        /// </summary>
        public DS.TPropertyTag TaskTypeName
        {
            get
            {
                _InitializeTags();
                return _TaskTypeName;
            }
        }

        /// <summary>
        /// Показывать вопрос о выводе на задачнике
        /// </summary>
        public DS.TPropertyTag ShowInTaskMaster
        {
            get
            {
                _InitializeTags();
                return _ShowInTaskMaster;
            }
        }


        /// <summary>
        /// Показывать документ, на основании которого создан данный
        /// </summary>
        public DS.TPropertyTag ShowLinkedDocument
        {
            get
            {
                _InitializeTags();
                return _ShowLinkedDocument;
            }
        }

        /// <summary>
        /// Экзекьютор обязан подготовить и утвердить отчет о своей работе
        /// </summary>
        public DS.TPropertyTag ExecutorReportRequired
        {
            get
            {
                _InitializeTags();
                return _ExecutorReportRequired;
            }
        }

        /// <summary>
        /// Документу, либо резолюции по документу необходимо поставить на контроль
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_CONTROL
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_CONTROL;
            }
        }

        /// <summary>
        /// Срок контроля исполнения резолюции / документа
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_CONTROL_TERMS
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_CONTROL_TERMS;
            }
        }
        #region Implementation of IBasicPropertiesInfo

        /// <summary>
        /// <see cref="IBasicPropertiesInfo.Name"/>
        /// </summary>
        public DS.TPropertyTag Name
        {
            get
            {
                _InitializeTags();
                // Returns the folder category's "Unique name" tag, not the display name, which
                // PR_DISPLAY_NAME provides.
                return _UNIQ_NAME_TAG;
            }
        }

        #endregion

        #region Implementation of IFolderPropertiesInfo

        /// <summary>
        /// <see cref="IFolderPropertiesInfo.DocumentsHierarchy"/>
        /// </summary>
        public DS.TPropertyTag Documents
        {
            get
            {
                _InitializeTags();
                // Returns "Documents" from the folder row;
                // IFolderPropertiesInfo.DocumentsHierarchy forwards to this getter.
                return _DOCUMENTS_TAG;
            }
        }

        #endregion

        /// <summary>
        /// Свойство, отражающее назначенных исполнителей
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_EXECUTORS
        {
            get
            {
                // This is "PersonalWorkersList" from the user task-subsystem category, the same
                // tag that IUserPropertiesInfo.PersonalWorkersList returns.
                _InitializeTags();
                return _EDMS_FIELD_EXECUTORS;
            }
        }

        /// <summary>
        /// Отображаемое название объекта
        /// </summary>
        public DS.TPropertyTag PR_DISPLAY_NAME
        {
            get
            {
                // Row 0 "Display name" of the base object category;
                // IDepartmentPropertiesInfo.DepartmentName and TaskFieldsTags return the same tag.
                _InitializeTags();
                return _PR_DISPLAY_NAME;
            }
        }

        /// <summary>
        /// Свойство, содержащее гендерную принадлежность пользователя
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_GENDER
        {
            get
            {
                // Taken from the single-name row looked up in the OutgoingLetter category, not
                // from the worker row that also lists this name.
                _InitializeTags();
                return _EDMS_FIELD_GENDER;
            }
        }

        /// <summary>
        /// Дата создания
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DATE_CREATION
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_DATE_CREATION;
            }
        }

        /// <summary>
        /// Тег свойства, отражающего время ознакомления исполнителя с задачей
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DATE_EXAMINATION
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_DATE_EXAMINATION;
            }
        }
        /// <summary>
        /// Время, когда задача должна быть закончена
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DATE_FINISH_DEADLINE
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_DATE_FINISH_DEADLINE;
            }
        }

        /// <summary>
        /// Фактическое время завершения задачи (время перевода задачи в статус "приостановлена" или "отменена")
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DATE_FINISH_DEADLINE_REAL
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_DATE_FINISH_DEADLINE_REAL;
            }
        }

        /// <summary>
        /// Свойство, определяющее тип задачи
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DOC_TYPE
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_DOC_TYPE;
            }
        }

        /// <summary>
        /// Свойство, определяющее исполнителя задачи
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_EXECUTOR
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_EXECUTOR;
            }
        }

        /// <summary>
        /// Тег свойства, отражающего время предоставления отчета исполнителем задачи
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_EXECUTOR_REPORT
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_EXECUTOR_REPORT;
            }
        }

        /// <summary>
        /// Свойство, определяющее список связанных с задачей документов
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENTS
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_LINKED_DOCUMENTS;
            }
        }

        /// <summary>
        /// Ссылка на созданный документ
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_LINK_TO_CREATED_DOCUMENT
        {
            get
            {
                // Column 2 of the DocumentProject row, between "Base task" and
                // "EDMS_FIELD_LINKED_TASK".
                _InitializeTags();
                return _EDMS_FIELD_LINK_TO_CREATED_DOCUMENT;
            }
        }

        /// <summary>
        /// Свойство, определяющее текст примечания для отчета о выполнении задачи
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_NOTE
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_NOTE;
            }
        }

        /// <summary>
        /// Свойство, определяющее задачи предшественики
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_PREVIOUS_TASKS
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_PREVIOUS_TASKS;
            }
        }

        /// <summary>
        /// Свойство, определяющее дату доклада по задаче
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_REPORT_DATE
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_REPORT_DATE;
            }
        }

        /// <summary>
        /// Свойство, определяющее автора задачи
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_WORKER
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_WORKER;
            }
        }

        /// <summary>
        /// Дата закрытия документа
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DATE_CLOSED
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_DATE_CLOSED;
            }
        }

        /// <summary>
        /// Инициатор закрытия документа
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_INITIATOR_CLOSED
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_INITIATOR_CLOSED;
            }
        }

        /// <summary>
        /// Свойство, определяющее тему задачи
        /// </summary>
        public DS.TPropertyTag PR_SUBJECT
        {
            get
            {
                _InitializeTags();
                return _PR_SUBJECT;
            }
        }

        /// <summary>
        /// Тег свойства, отражающего имя отправителя
        /// </summary>
        public DS.TPropertyTag PR_SENDER_NAME
        {
            get
            {
                _InitializeTags();
                // Column 7 of the IncomingLetter row.
                return _PR_SENDER_NAME;
            }
        }

        /// <summary>
        /// Свойство, определяющее имена прикрепленных к документу файлов
        /// </summary>
        public DS.TPropertyTag ATTACHED_FILES
        {
            get
            {
                _InitializeTags();
                // The "Attached files" name is looked up in the "JalmeZo.Business logic.Document"
                // category.
                return _ATTACHED_FILES;
            }
        }
        /// <summary>
        /// Свойство, определяющее документ, по которому были созданы данные объекты выполнения(Задача, Создание нового документа)
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DOCUMENT_EXECUTION
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_DOCUMENT_EXECUTION;
            }
        }
        /// <summary>
        /// Свойство, определяющее папку, в которой был создан документ выполнения(Задача, Создание нового документа)
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DOCUMENT_CREATION_FOLDER
        {
            get
            {
                _InitializeTags();
                // Row 8 column 0, looked up in the DocType category.
                return _EDMS_FIELD_DOCUMENT_CREATION_FOLDER;
            }

        }
        /// <summary>
        /// Свойство, определяющее категорию документа выполнения(Задача, Создание нового документа)
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DOCUMENT_CREATION_CATEGORY
        {
            get
            {
                _InitializeTags();
                // Row 8 column 1, from the same DocType lookup.
                return _EDMS_FIELD_DOCUMENT_CREATION_CATEGORY;
            }

        }
        /// <summary>
        /// Свойство, определяющее резолюцию по документу
        /// </summary>
        public DS.TPropertyTag EDMS_RESOLUTION
        {
            get
            {
                _InitializeTags();
                return _EDMS_RESOLUTION;
            }
        }
        /// <summary>
        /// Свойство, определяющее регистрацию документа
        /// </summary>
        public DS.TPropertyTag DocumentRegistration
        {
            get
            {
                _InitializeTags();
                return _DocumentRegistration;
            }
        }
        /// <summary>
        /// Свойство, определяющее содержимое документа
        /// </summary>
        public DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT
        {
            get
            {
                _InitializeTags();
                return _EDMS_FIELD_DOCUMENT_CONTENT;
            }
        }

        /// <summary>
        /// TAG категории объекта.
        /// </summary>
        public DS.TPropertyTag OBJECT_CATEGORY
        {
            get
            {
                _InitializeTags();
                // Row 0 column 2; IBasicPropertiesInfo.Category and TaskFieldsTags both read
                // through this getter.
                return _OBJECT_CATEGORY;
            }
        }

        /// <summary>
        /// TAG для получения ссылки на контейнер объекта.
        /// </summary>
        public DS.TPropertyTag PARENT
        {
            get
            {
                _InitializeTags();
                // Row 0 column 3 of the base object category.
                return _PARENT;
            }
        }

        /// <summary>
        /// TAG для доступа к идентификатору объекта.
        /// </summary>
        public DS.TPropertyTag OBJECT_OID
        {
            get
            {
                _InitializeTags();
                // Row 0 column 1 of the base object category.
                return _OBJECT_OID;
            }
        }

        /// <summary>
        /// Свойство, определяющее адрес электронной почты пользователя
        /// </summary>
        public DS.TPropertyTag PR_EMAIL_ADDRESS
        {
            get
            {
                _InitializeTags();
                // Looked up as the single name of row 23 in the last category of the list, not in
                // the worker row that also lists PR_EMAIL_ADDRESS.
                return _PR_EMAIL_ADDRESS;
            }
        }
        #region Реализация интерфейса IBasicPropertiesInfo

        DS.TPropertyTag IBasicPropertiesInfo.Category
        {
            // Delegates to the public OBJECT_CATEGORY property, which loads tags first.
            get { return OBJECT_CATEGORY; }
        }

        /// <summary>
        /// Forwards to the public Name, which returns the folder "Unique name" tag.
        /// </summary>
        DS.TPropertyTag IBasicPropertiesInfo.Name
        {
            get { return Name; }
        }

        #endregion

        #region Реализация интерфейса IFolderPropertiesInfo

        /// <summary>
        /// Forwards to Documents, so both members return the same tag.
        /// </summary>
        DS.TPropertyTag IFolderPropertiesInfo.DocumentsHierarchy
        {
            get { return Documents; }
        }

        public DS.TPropertyTag Subfolders
        {
            // Loads tags before returning the field.
            get
            {
                _InitializeTags();
                return _SUBFOLDERS;
            }
        }

        #endregion

        #region Реализация IUserPropertiesInfo

        /// <summary>
        /// <see cref="IUserPropertiesInfo.PersonalWorkersList"/>
        /// </summary>
        DS.TPropertyTag IUserPropertiesInfo.PersonalWorkersList
        {
            get { return EDMS_FIELD_EXECUTORS; }
        }

        #endregion

        #region Values of tags of ITaskPropertiesInfo

        /// <summary>
        /// Runs _InitializeTags and then sets _TaskDictionariesDetected; it makes no other call.
        /// </summary>
        protected void _DetectTaskDictionaries()
        {
            _InitializeTags();
            if (!_TaskDictionariesDetected)
            {
                _TaskDictionariesDetected = true;
            }
        }

        /// <summary>
        /// <see cref="ITaskPropertiesInfo.TaskArchiveFolderID"/>
        /// </summary>
        DS.OID ITaskPropertiesInfo.TaskArchiveFolderID
        {
            get
            {
                // This OID comes from the service folder through _GetSubsystemsProps, not from the
                // tag lookup, so a first call may reach the server for tags and then again for
                // folder properties.
                _GetSubsystemsProps();
                return _TaskArchiveFolderID;
            }
        }

        DS.OID ITaskPropertiesInfo.TaskTypeIDStandart
        {
            get
            {
                _DetectTaskDictionaries();
                return _TaskTypeIDStandart;
            }
        }

        DS.OID ITaskPropertiesInfo.TaskTypeIDForApproval
        {
            get
            {
                // Loads tags and then always throws NotSupportedException, so this member returns
                // no OID.
                _DetectTaskDictionaries();
                throw new NotSupportedException();
            }
        }

        DS.OID ITaskPropertiesInfo.TaskCategoryID
        {
            get
            {
                // Needs only catIDs[4], yet still runs the full _InitializeTags, so an empty tag
                // in any row makes this getter throw too.
                _InitializeTags();
                return _TaskCategoryID;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.DocumentType
        {
            get
            {
                // The explicit ITaskPropertiesInfo members map neutral names onto the EDMS fields,
                // for example DocumentType to EDMS_FIELD_DOC_TYPE and Author to EDMS_FIELD_WORKER;
                // calling _InitializeTags before a public getter that calls it again costs only a
                // flag check.
                _InitializeTags();
                return EDMS_FIELD_DOC_TYPE;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.Author
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_WORKER;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.QualityMark
        {
            get
            {
                // Throws NotSupportedException without loading tags.
                throw new NotSupportedException();
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.Subject
        {
            get
            {
                _InitializeTags();
                return PR_SUBJECT;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.Text
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_DOCUMENT_CONTENT;
            }
        }


        DS.TPropertyTag ITaskPropertiesInfo.CreationDate
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_DATE_CREATION;
            }
        }
        DS.TPropertyTag ITaskPropertiesInfo.PlannedExecutionDate
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_DATE_FINISH_DEADLINE;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.ActualExecutionDate
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_DATE_FINISH_DEADLINE_REAL;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.LinkedDocuments
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_LINKED_DOCUMENTS;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.PreviousTasks
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_PREVIOUS_TASKS;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.Notes
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_NOTE;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.Executor
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_EXECUTOR;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.ExecutorReportDate
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_REPORT_DATE;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.ExecutorExaminationDate
        {
            get
            {
                _InitializeTags();
                return EDMS_FIELD_DATE_EXAMINATION;
            }
        }

        DS.TPropertyTag ITaskPropertiesInfo.BasedOnDocument
        {
            get
            {
                _InitializeTags();
                // Returns "EDMS_FIELD_LINKED_DOCUMENT" (row 4 column 13), singular and distinct
                // from LinkedDocuments, which is column 9 "EDMS_FIELD_LINKED_DOCUMENTS".
                return _EDMS_FIELD_LINKED_DOCUMENT;
            }
        }

        /// <summary>
        /// Builds a new 17-element array on every read, taking each element through its getter, so
        /// the first read triggers the lookup. Callers may change the array without affecting later
        /// reads. The element order is fixed by this initializer, not by the lookup rows.
        /// </summary>
        public DS.TPropertyTag[] TaskFieldsTags
        {
            get
            {
                return new[] { EDMS_FIELD_WORKER, PR_SUBJECT, EDMS_FIELD_DOC_TYPE, EDMS_FIELD_PREVIOUS_TASKS, EDMS_FIELD_NOTE, EDMS_FIELD_LINKED_DOCUMENTS, PR_DISPLAY_NAME, EDMS_FIELD_DATE_EXAMINATION, EDMS_FIELD_REPORT_DATE, EDMS_FIELD_DATE_CREATION, EDMS_FIELD_EXECUTOR, EDMS_FIELD_EXECUTOR_REPORT, EDMS_FIELD_DATE_FINISH_DEADLINE, EDMS_FIELD_DATE_FINISH_DEADLINE_REAL, OBJECT_CATEGORY, EDMS_FIELD_DOCUMENT_EXECUTION, ((ITaskPropertiesInfo)this).BasedOnDocument };
            }
        }

        #endregion

        #region Values of tags of IResolutionPropertiesInfo

        DS.OID IResolutionPropertiesInfo.ResolutionCategoryID
        {
            get
            {
                // The resolution category OID, catIDs[6].
                _InitializeTags();
                return _ResolutionCategoryID;
            }
        }

        #endregion

        #region Values of tags of IDepartmentPropertiesInfo

        /// <summary>
        /// The department name uses the generic display-name field from "JalmeZo.System.Object".
        /// </summary>
        DS.TPropertyTag IDepartmentPropertiesInfo.DepartmentName
        {
            get
            {
                _InitializeTags();
                return _PR_DISPLAY_NAME;
            }
        }

        DS.TPropertyTag IDepartmentPropertiesInfo.ChildDepartments
        {
            get
            {
                _InitializeTags();
                // Row 9 column 0, "Departments" in the department category.
                return _EDMS_FIELD_CHILD_DEPARTMENTS;
            }
        }

        DS.OID IDepartmentPropertiesInfo.CategoryOID
        {
            get
            {
                _InitializeTags();
                // The department category OID, catIDs[9].
                return _DepartmentCategoryID;
            }
        }

        DS.TPropertyTag IDepartmentPropertiesInfo.InheritFolders
        {
            get
            {
                _InitializeTags();
                // Row 9 column 1, "Inherit folders".
                return _DepartmentInheritFolders;
            }
        }

        /// <summary>
        /// Свойство, определяющее используемые нумераторы документов на подразделение
        /// </summary>
        public DS.TPropertyTag UsedNumerators
        {
            get
            {
                _InitializeTags();
                return _UsedNumerators;
            }
        }

        public DS.TPropertyTag DesignedDocumentTypes
        {
            get
            {
                // Row 19 column 0, from the created-document-types dictionary category.
                _InitializeTags();
                return _DesignedDocumentTypes;
            }
        }

        #endregion

        #region RecentTags.Subsystem

        /// <summary>
        /// Reads three OID-valued properties of the service folder named by _SERVICE_FOLDER_ID in
        /// one GetProperties call and stores them. It needs the tags, so it runs _InitializeTags
        /// first. Each returned property is checked by position against the tag requested at that
        /// position; a mismatch throws before the flag is set, so a later call retries the read.
        /// </summary>
        protected void _GetSubsystemsProps()
        {
            if (!_SubsystemPropsDetected)
            {
                _InitializeTags();

                // One folder and three tags, so the single result row serviceFoldersProps[0] is
                // read at columns 0, 1 and 2 in the order of systemTags.
                DS.OID[] serviceFolders = new[] { _SERVICE_FOLDER_ID };
                DS.TPropertyTag[] systemTags = new[] { _ProjectsArchiveFolderIDTag, _ProjectsSignedArchiveFolderIDTag, _TaskArchiveTag };
                DS.ObjectProperty[][] serviceFoldersProps = _Session.ObjectDataManager.GetProperties(serviceFolders, systemTags);

                // A different tag at a position counts as the property not having been returned;
                // for example, if column 0 carried another tag, no projects-archive OID is stored
                // and the call throws.
                if (!PropertyTag.Equals(serviceFoldersProps[0][0].PropertyTag, _ProjectsArchiveFolderIDTag))
                {
                    throw new Exception("Не получено свойство ProjectsArchiveFolderIDTag!");
                }
                // GetoidVal yields the value as the OID stored in the field; the three
                // check-and-store blocks follow the order of systemTags.
                this._ProjectsArchiveFolderID = serviceFoldersProps[0][0].Value.GetoidVal();

                if (!PropertyTag.Equals(serviceFoldersProps[0][1].PropertyTag, _ProjectsSignedArchiveFolderIDTag))
                {
                    throw new Exception("Не получено свойство ProjectsSignedArchiveFolderIDTag!");
                }
                this._ProjectsSignedArchiveFolderID = serviceFoldersProps[0][1].Value.GetoidVal();

                if (!PropertyTag.Equals(serviceFoldersProps[0][2].PropertyTag, _TaskArchiveTag))
                {
                    throw new Exception("Не получено свойство TaskArchiveTag!");
                }
                // Third position, _TaskArchiveTag, which came from row 10 in the task-subsystem
                // category.
                this._TaskArchiveFolderID = serviceFoldersProps[0][2].Value.GetoidVal();


                _SubsystemPropsDetected = true;
            }
        }

        DS.OID IUsersSubsystem.AuxilaryFoldersRoot
        {
            get
            {
                _GetSubsystemsProps();
                return _AuxilaryFoldersRootFolder;
            }
        }

        DS.OID IProjectsSubsystem.ProjectsArchiveFolderID
        {
            get
            {
                // Read from the service folder on the first call, then returned from the field on
                // later calls.
                _GetSubsystemsProps();
                return _ProjectsArchiveFolderID;
            }
        }

        DS.OID IProjectsSubsystem.ProjectsSignedArchiveFolderID
        {
            get
            {
                _GetSubsystemsProps();
                return _ProjectsSignedArchiveFolderID;
            }
        }

        DS.TPropertyTag IProjectsSubsystem.DesignedDocTypes
        {
            get
            {
                // A tag from the tag lookup rather than a folder OID, so only _InitializeTags is
                // needed.
                _InitializeTags();
                return _DesignedDocTypes;
            }
        }

        DS.TPropertyTag IUserTaskSubsystemPropertiesInfo.TaskInboxFolder
        {
            get
            {
                // The four task-folder tags are columns 1 to 4 of row 13, in the order inbox,
                // inbox finished, outbox and outbox finished; column 0 is the personal workers
                // list.
                _InitializeTags();
                return _TaskInboxTag;
            }
        }

        DS.TPropertyTag IUserTaskSubsystemPropertiesInfo.TaskInboxFinishedFolder
        {
            get
            {
                _InitializeTags();
                return _TaskInboxFinishedTag;
            }
        }

        DS.TPropertyTag IUserTaskSubsystemPropertiesInfo.TaskOutboxFolder
        {
            get
            {
                _InitializeTags();
                return _TaskOutBoxTag;
            }
        }

        DS.TPropertyTag IUserTaskSubsystemPropertiesInfo.TaskOutboxFinishedFolder
        {
            get
            {
                _InitializeTags();
                return _TaskOutBoxFinishedTag;
            }
        }

        DS.TPropertyTag IUserProjectSubsystemPropertiesInfo.ProjectsFolder
        {
            get
            {
                // Row 14 columns 0 and 1, "Projects" and "Projects signed", in the user
                // project-subsystem category.
                _InitializeTags();
                return _ProjectsFolderTag;
            }
        }

        DS.TPropertyTag IUserProjectSubsystemPropertiesInfo.ProjectsSignedFolder
        {
            get
            {
                _InitializeTags();
                return _ProjectsSignedFolderTag;
            }
        }

        #endregion

        #region INumeratorPropertiesInfo

        DS.TPropertyTag INumeratorPropertiesInfo.Number
        {
            get
            {
                // Row 15 column 0; the other numerator members follow in columns 1 to 3.
                _InitializeTags();
                return _Number;
            }
        }

        DS.TPropertyTag INumeratorPropertiesInfo.ReservedNumbers
        {
            get
            {
                _InitializeTags();
                return _ReservedNumbers;
            }
        }

        DS.TPropertyTag INumeratorPropertiesInfo.PriorityNumbers
        {
            get
            {
                _InitializeTags();
                return _PriorityNumbers;
            }
        }

        DS.TPropertyTag INumeratorPropertiesInfo.DocumentsTypes
        {
            get
            {
                _InitializeTags();
                return _DocumentsTypes;
            }
        }


        #endregion

        #region IRegistrationRecordPropertiesInfo

        DS.TPropertyTag IRegistrationRecordPropertiesInfo.DateCreation
        {
            get
            {
                // Row 16 column 0, "EDMS_FIELD_DATE_CREATION" in the registration-record category,
                // a different tag from the task creation date of row 4.
                _InitializeTags();
                return _DateCreation;
            }
        }

        /// <summary>
        /// Public rather than explicit like its neighbours; it holds row 16 column 1, "Department".
        /// </summary>
        public DS.TPropertyTag Department
        {
            get
            {
                _InitializeTags();
                return _Department;
            }
        }

        DS.TPropertyTag IRegistrationRecordPropertiesInfo.Registrator
        {
            get
            {
                // Row 16 column 2, the "EDMS_FIELD_WORKER" name in the registration-record
                // category.
                _InitializeTags();
                return _Registrator;
            }
        }

        DS.TPropertyTag IRegistrationRecordPropertiesInfo.RegNumber
        {
            get
            {
                // Row 16 column 3, "PR_REGNUMBER".
                _InitializeTags();
                return _RegNumber;
            }
        }
        #endregion
    }
}
