
/*
 * Integer constants that give each application category an index and, in separate classes, the
 * index of each attribute within one category. IndexesCategoriesNames numbers the categories from
 * 0 to 23 with no gaps, and each IndexesAttribute… class numbers its own attributes from 0 with no
 * gaps, so an index means something only together with the class it comes from. All members are
 * const, so their values are fixed at compile time into every place that reads them, and a changed
 * value reaches those places only after a rebuild.
 */
namespace Dravodor.JalmeZo.SB.Shared
{
    /// <summary>
    /// Индексы категорий приложения, необходимы для удобства формирования схемы объектов приложения.
    /// Нумерация категорий начинается с 1 для облегчения нумерации атрибутов, принадлежащих категориям.
    /// номер атрибута = номеру категории * 1000.
    /// </summary>
    internal class IndexesCategoriesNames
    {
        /// <summary>
        /// Root_category holds 0 and each following line adds one, up to Korrespondent at 23.
        /// Adding a new category at the end with the next free number leaves every existing value
        /// unchanged.
        /// </summary>
        public const int Root_category              = 0;
        public const int Folder                     = 1;
        public const int User                       = 2;
        public const int Worker                     = 3;
        public const int Task                       = 4;
        public const int Document                   = 5;
        public const int Resolution                 = 6;
        public const int IncomingLetter             = 7;
        public const int DocumentType               = 8;
        public const int Department                 = 9;
        public const int TaskSubsystem              = 10;
        public const int UsersSubsystem             = 11;
        public const int ProjectsSubsystem          = 12;
        public const int UserTaskSubsystem          = 13;
        public const int UserProjectSubsystem       = 14;
        public const int Numerator                  = 15;
        public const int RegistrationRecord         = 16;
        public const int DepartmentEDMS             = 17;
        public const int TaskType                   = 18;
        public const int DesignedDocumentTypesDictionary = 19;
        public const int DocumentProject                 = 20;
        public const int Agreement                       = 21;
        public const int OutgoingLetter                  = 22;
        /// <summary>
        /// Korrespondent is currently the highest index, 23, so the next category added at the end
        /// would take 24.
        /// </summary>
        public const int Korrespondent = 23;

        /// <summary>
        /// При добавлении категорий в схему в конец списка, увеличивать количество нумерации в этом месте.
        /// </summary>


    }

    /// <summary>
    /// Индексы атрибутов корневой категории, для формирования схемы.
    /// </summary>
    internal class IndexesAttributesRootCategory
    {
        /// <summary>
        /// The four root attributes take 0 to 3, and the per-category classes below each restart at
        /// 0 rather than continuing from 4.
        /// </summary>
        public const int Display_Name           = 0;
        public const int OID                    = 1;
        public const int Category               = 2;
        public const int Parent                 = 3;
    }

    /// <summary>
    /// Documents, Subfolders and UNIQ_NAME take 0, 1 and 2. This class matches Folder (1) in
    /// IndexesCategoriesNames only by its name, since nothing in the code ties the two together.
    /// </summary>
    internal class IndexesAttributeFolder
    {
        public const int Documents              = 0;
        public const int Subfolders             = 1;
        public const int UNIQ_NAME = 2;
    }

    /// <summary>
    /// Fourteen worker attributes are numbered 0 to 13 with no gaps. EDMS_FIELD_DEPARTMENT closes
    /// the list at 13, so a new worker attribute would take 14.
    /// </summary>
    internal class IndexesAttributeWorker
    {
        public const int PR_EMAIL_ADDRESS                 = 0;
        public const int EDMS_FIELD_BIRTHDAY              = 1;
        public const int EDMS_FIELD_JOB_POSITION          = 2;
        public const int EDMS_FIELD_ADDRESS_HOME          = 3;
        public const int EDMS_FIELD_PERSONAL_ID_CODE      = 4;
        public const int EDMS_FIELD_EXECUTORS             = 5;
        public const int EDMS_FIELD_PASSPORT              = 6;
        public const int EDMS_FIELD_GENDER                = 7;
        public const int EDMS_FIELD_DIC_SYSTEM_USER       = 8;
        public const int EDMS_FIELD_NOTE                  = 9;
        public const int EDMS_FIELD_MARTIAL_STATUS        = 10;
        public const int EDMS_FIELD_SPECIAL_FOLDERS       = 11;
        public const int EDMS_FIELD_PHONE                 = 12;
        public const int EDMS_FIELD_DEPARTMENT            = 13;

    }

    internal class IndexesAttributeUser
    {
        public const int Private_user_folder              = 0;
    }

    /// <summary>
    /// Task attributes run from 0 to 13. PR_SUBJECT at 10 sits among the EDMS_FIELD_ entries, so
    /// the order here follows the assigned numbers and not the name prefix.
    /// </summary>
    internal class IndexesAttributeTask
    {
        public const int EDMS_FIELD_WORKER                = 0;
        public const int EDMS_FIELD_DATE_EXAMINATION      = 1;
        public const int EDMS_FIELD_REPORT_DATE           = 2;
        public const int EDMS_FIELD_DATE_CREATION         = 3;
        public const int EDMS_FIELD_EXECUTOR              = 4;
        public const int EDMS_FIELD_EXECUTOR_REPORT       = 5;
        public const int EDMS_FIELD_DATE_FINISH_DEADLINE  = 6;
        public const int EDMS_FIELD_PREVIOUS_TASKS        = 7;
        public const int EDMS_FIELD_NOTE                  = 8;
        public const int EDMS_FIELD_LINKED_DOCUMENTS      = 9;
        public const int PR_SUBJECT                       = 10;
        public const int EDMS_FIELD_DOC_TYPE              = 11;
        public const int EDMS_FIELD_DATE_FINISH_DEADLINE_REAL = 12;
        /// <summary>
        /// EDMS_FIELD_LINKED_DOCUMENT (13) and EDMS_FIELD_LINKED_DOCUMENTS (9) differ only in the
        /// final letter but hold different indices, so picking the wrong one addresses a different
        /// task attribute.
        /// </summary>
        public const int EDMS_FIELD_LINKED_DOCUMENT = 13;

    }

    internal class IndexesAttributeDocument
    {
        public const int ATTACHED_FILE                    = 0;
    }

    internal class IndexesAttributeOutgoingLetter
    {
        /// <summary>
        /// EDMS_FIELD_GENDER is 0 here but 7 in IndexesAttributeWorker, because each class numbers
        /// its attributes on its own.
        /// </summary>
        public const int EDMS_FIELD_GENDER = 0;
    }

    internal class IndexesAttributeContract
    {
        public const int EDMS_FIELD_DOCUMENT_EXECUTION = 0;
    }

    internal class IndexesAttributeResolution
    {
        public const int EDMS_FIELD_DOCUMENT_CONTENT      = 0;
    }

    /// <summary>
    /// Incoming letter attributes run from 0 to 7. EDMS_FIELD_DOCUMENT_EXECUTION is 1 here but 0 in
    /// IndexesAttributeContract, so a shared name never implies a shared value.
    /// </summary>
    internal class IndexesAttributeIncomingLetter
    {
        public const int EDMS_RESOLUTION                  = 0;
        public const int EDMS_FIELD_DOCUMENT_EXECUTION    = 1;
        public const int DocumentRegistration             = 2;
        public const int EDMS_FIELD_INITIATOR_CLOSED      = 3;
        public const int EDMS_FIELD_DATE_CLOSED           = 4;
        public const int EDMS_FIELD_CONTROL               = 5;
        public const int EDMS_FIELD_CONTROL_TERMS         = 6;
        public const int PR_SENDER_NAME                   = 7;
    }

    internal class IndexesAttributeDocumentType
    {
        public const int EDMS_FIELD_DOCUMENT_CREATION_FOLDER = 0;
        public const int EDMS_FIELD_DOCUMENT_CREATION_CATEGORY = 1;
    }

    /// <summary>
    /// Department has only two attribute indices, 0 and 1. The attribute for DepartmentEDMS (17)
    /// has its own class, which starts again at 0.
    /// </summary>
    internal class IndexesAttributeDepartment
    {
        public const int EDMS_FIELD_CHILD_DEPARTMENTS     = 0;
        public const int InheritFolders = 1;
    }

    internal class IndexesAttributeTaskSubsystem
    {
        public const int TaskArchive = 0;
    }

    internal class IndexesAttributeUsersSubsystem
    {
        public const int Auxilaryfoldersroot        = 0;
    }

    internal class IndexesAttributeProjectsSubsystem
    {
        public const int Projectsarchive = 0;

        /// <summary>
        /// The blank line before Projectssignedarchive does not break the sequence, so the three
        /// values are 0, 1 and 2.
        /// </summary>
        public const int Projectssignedarchive = 1;
        public const int DesignedDocumentTypes = 2;

    }

    internal class IndexesAttributeUserTaskSubsystem
    {
        /// <summary>
        /// Five indices, 0 to 4. An attribute added to this subsystem would take 5.
        /// </summary>
        public const int PersonalWorkersList        = 0;
        public const int TaskInbox                  = 1;
        public const int TaskInboxFinished          = 2;
        public const int TaskOutbox                 = 3;
        public const int TaskOutboxFinished         = 4;

    }

    internal class IndexesAttributeUserProjectsSubsystem
    {
        public const int Projects = 0;
        public const int ProjectsSigned = 1;
    }

    internal class IndexesAttributeNumerator
    {
        /// <summary>
        /// Numerator attributes take 0 to 3 in the order listed, and DocumentsTypes is the last at
        /// 3.
        /// </summary>
        public const int Number                     = 0;
        public const int ReservedNumbers            = 1;
        public const int PriorityNumbers            = 2;
        public const int DocumentsTypes             = 3;
    }

    internal class IndexesAttributeRegistrationRecord
    {
        public const int DateCreation               = 0;
        public const int Department                 = 1;
        public const int Registrator                = 2;
        public const int RegNumber                  = 3;
    }

    internal class IndexesAttributeDepartmentEDMS
    {
        public const int UsedNumerators             = 0;
    }

    internal class IndexesAttributeDesignedDocumentTypesDictionary
    {
        public const int DesignedDocumentTypes = 0;
    }

    internal class IndexesAttributeTaskType
    {
        /// <summary>
        /// TaskType holds six indices, 0 to 5. PR_DISPLAY_NAME at 2 is local to this class and
        /// separate from Display_Name (0) in IndexesAttributesRootCategory.
        /// </summary>
        public const int UserGroup                  = 0;
        public const int MultiSelectUsers           = 1;
        public const int PR_DISPLAY_NAME            = 2;
        public const int ShowInTaskMaster           = 3;
        public const int ShowLinkedDocument         = 4;
        public const int ExecutorReportRequired     = 5;
    }

    internal class IndexesAttributeDocumentProject
    {
        /// <summary>
        /// Document project attributes take 0, 1 and 2. EDMS_FIELD_LINKED_TASK here and the
        /// linked-document fields of IndexesAttributeTask are numbered separately.
        /// </summary>
        public const int EDMS_FIELD_AGREEMENTS          = 0;
        public const int EDMS_FIELD_LINKED_TASK         = 1;
        public const int EDMS_FIELD_LINK_TO_CREATED_DOCUMENT = 2;
    }

    internal class IndexesAttributeAgreement
    {
        public const int EDMS_FIELD_AGREEMENT_RESULT = 0;
    }

    internal class IndexesAttributeKorrespondent
    {
        /// <summary>
        /// PR_EMAIL_ADDRESS is 0 both here and in IndexesAttributeWorker. The equal values come
        /// only from each class starting at 0, so changing one leaves the other unchanged.
        /// </summary>
        public const int PR_EMAIL_ADDRESS = 0;
    }
}
