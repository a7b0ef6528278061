/*
 * Describes a task to create and turns it into a platform object. Each property setter stores its
 * value and ORs its flag into a TaskInfoFields mask, so the mask records which fields were
 * assigned. Validate reads that mask to find required fields that were never set. CreateTask calls
 * _CreateTaskProperties, which converts only the flagged fields into object properties and adds a
 * display name and the CA_Task category before handing the array to
 * ObjectDataManager.CreateObject. Assign Fields directly only before the other properties, because
 * its setter replaces the whole mask.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    [System.Serializable]
    public class TaskInfo
    {
        /// <summary>
        /// Format for one date-correction entry: two property tags, a day count in TimeSpan
        /// constant form, and an event name, separated by spaces. This is the same four-part layout
        /// that DateTimeCorrectionInfoHolder.Serialize writes and Deserialize splits. With 3 as the
        /// argument it becomes "0x852A0040 0x50A20040 3.00:00:00 OnAfterPointsStarted".
        /// </summary>
        public const string TASK_TERM_PATTERN_DAYS = "0x852A0040 0x50A20040 {0}.00:00:00 OnAfterPointsStarted";

        #region Constructors

        /// <summary>
        /// Leaves the mask empty, so Validate on such an instance reports NoExecutor first.
        /// </summary>
        public TaskInfo() { }
        /// <summary>
        /// Assigns through the setters, so TaskType, Executor, Subject, Text and
        /// PlannedExecutionDate are all flagged, and Validate passes even when the strings given
        /// are null or empty.
        /// </summary>
        public TaskInfo(DS.OID taskType, DS.OID executor, string subject, string text, System.DateTime plannedExecutionDate)
        {
            this.TaskType = taskType;
            this.Executor = executor;
            this.Subject = subject;
            this.Text = text;
            this.PlannedExecutionDate = plannedExecutionDate;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Поля значения которых определены
        /// </summary>
        public TaskInfoFields Fields
        {
            get
            {
                return this._Fields;
            }
            // Overwrites the whole mask. For example, setting Fields to 0 after the constructor
            // makes Validate report NoExecutor and stops _CreateTaskProperties from emitting any
            // stored value, including the executor part of the title.
            set
            {
                this._Fields = value;
            }
        }
        /// <summary>
        /// OID маршрута
        /// </summary>
        public DS.OID RouteID
        {
            get
            {
                return _RouteID;
            }
            set
            {
                this._Fields |= TaskInfoFields.RouteID;
                this._RouteID = value;
            }
        }
        /// <summary>
        /// Отчет
        /// </summary>
        public string ReportText
        {
            get
            {
                return this._ReportText;
            }
            set
            {
                this._Fields |= TaskInfoFields.ReportText;
                this._ReportText = value;
            }
        }
        /// <summary>
        /// Дата создания отчета
        /// </summary>
        public System.DateTime ReportDate
        {
            get
            {
                return this._ReportDate;
            }
            set
            {
                this._Fields |= TaskInfoFields.ReportDate;
                this._ReportDate = value;
            }
        }
        /// <summary>
        /// Автор задания
        /// </summary>
        public DS.OID Author
        {
            get
            {
                return this._AuthorID;
            }
            set
            {
                this._Fields |= TaskInfoFields.Author;
                this._AuthorID = value;
            }
        }
        /// <summary>
        /// Тип задания
        /// </summary>
        public DS.OID TaskType
        {
            get
            {
                return this._TaskType;
            }
            set
            {
                this._Fields |= TaskInfoFields.TaskType;
                this._TaskType = value;
            }
        }
        /// <summary>
        /// Исполнитель задания
        /// </summary>
        public DS.OID Executor
        {
            get
            {
                return this._Executor;
            }
            set
            {
                this._Fields |= TaskInfoFields.Executor;
                this._Executor = value;
            }
        }
        /// <summary>
        /// Тема
        /// </summary>
        public string Subject
        {
            get
            {
                return this._Subject;
            }
            set
            {
                this._Fields |= TaskInfoFields.Subject;
                this._Subject = value;
            }
        }
        /// <summary>
        /// Текст задания
        /// </summary>
        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                this._Fields |= TaskInfoFields.Text;
                this._Text = value;
            }
        }
        /// <summary>
        /// Примечания
        /// </summary>
        public string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                this._Fields |= TaskInfoFields.Notes;
                this._Notes = value;
            }
        }
        /// <summary>
        /// Плановый срок исполнения
        /// </summary>
        public System.DateTime PlannedExecutionDate
        {
            get
            {
                return this._PlannedExecutionDate;
            }
            set
            {
                this._Fields |= TaskInfoFields.PlannedExecutionDate;
                this._PlannedExecutionDate = value;
            }
        }
        /// <summary>
        /// Срок задачи относительно старта
        /// </summary>
        public System.TimeSpan DueDate
        {
            get
            {
                return this._DueDate;
            }
            // Only whole days survive, because _CreateTaskProperties truncates TotalDays to an
            // int: 36 hours becomes 1 day, and 20 hours becomes 0.
            set
            {
                this._Fields |= TaskInfoFields.DueDate;
                this._DueDate = value;
            }
        }
        /// <summary>
        /// Основой связанный документ
        /// </summary>
        public DS.OID LinkedDocument
        {
            get
            {
                return this._LinkedDocument;
            }
            set
            {
                this._Fields |= TaskInfoFields.LinkedDocument;
                this._LinkedDocument = value;
            }
        }
               /// <summary>
        /// Дополнительные связанные документы (отчет)
        /// </summary>
        public DS.OID[] LinkedDocuments
        {
            get
            {
                return this._LinkedDocuments;
            }
            // The array reference is kept as given, not copied, and null is stored and flagged
            // like any other value.
            set
            {
                this._Fields |= TaskInfoFields.LinkedDocuments;
                this._LinkedDocuments = value;
            }
        }

        /// <summary>
        /// The getter returns null and the setter discards the value without touching the mask, so
        /// anything assigned here never reaches the created task.
        /// </summary>
        [Obsolete("Attachments field was deprecated")]
        public DS.OID[] Attachments
        {
            get
            {
                return null;
            }
            set
            {}
        }

        /// <summary>
        /// Предшествующие задания
        /// </summary>
        public DS.OID[] PreviousTasks
        {
            get
            {
                return this._PreviousTasks;
            }
            set
            {
                this._PreviousTasks = value;
                this._Fields |= TaskInfoFields.PreviousTasks;
            }
        }
        /// <summary>
        /// Опции
        /// </summary>
        public TaskInfoOptions Options
        {
            get
            {
                return this._Options;
            }
            set
            {
                this._Options = value;
                this._Fields |= TaskInfoFields.Options;
            }
        }

        #endregion

        /// <summary>
        /// Проверка значений свойств на условия задачи
        /// </summary>
        /// <param name="info">Информация о задаче</param>
        /// <returns>результат операции</returns>
         public static OperationResult Validate(TaskInfo info)
        {

            // Checks the required flags in a fixed order (Executor, PlannedExecutionDate, Subject,
            // TaskType) and reports only the first one missing. For example, a task with only
            // Subject and TaskType set gets NoExecutor, not NoPlannedExecutionDate. Text, Notes
            // and the remaining fields are not required. When all four are set, the result keeps
            // ErrorCode's default value and no description.
            OperationResult retVal = new OperationResult();
            try
            {
                // A null info throws here, and the catch turns that into ErrorCode.Exception with
                // the full exception text.
                if ((info.Fields & TaskInfoFields.Executor) == 0 )
                {
                    retVal.ResultErrorCode = ErrorCode.NoExecutor;
                }
                else if ((info.Fields & TaskInfoFields.PlannedExecutionDate) == 0)
                {
                    retVal.ResultErrorCode = ErrorCode.NoPlannedExecutionDate;
                }
                else if ((info.Fields & TaskInfoFields.Subject) == 0)
                {
                    retVal.ResultErrorCode = ErrorCode.NoSubject;
                }
                else if ((info.Fields & TaskInfoFields.TaskType) == 0)
                {
                    retVal.ResultErrorCode = ErrorCode.NoTaskType;
                }
            }
            catch (System.Exception ex)
            {
                retVal.ResultErrorCode = ErrorCode.Exception;
                retVal.ErrorDescription = ex.ToString();
             }
            return retVal;
        }

         /// <summary>
         /// Создает задание в стандартном формате
         /// </summary>
         /// <param name="session">Текущая сессия</param>
         /// <param name="additionalPropsForTask">дополнительные свойства создаваемой задачи</param>
         /// <returns>Свойства задачи</returns>
         private DS.ObjectProperty[] _CreateTaskProperties(ApplicationServer.ISession session, DS.ObjectProperty[] additionalPropsForTask)
         {
             // Caller-supplied properties go first, then one property per flagged field, then the
             // title and category. Nothing removes duplicates, so an additional property with the
             // same tag as a flagged field appears twice in the array.
             var newTaskProps = new System.Collections.Generic.List<DS.ObjectProperty>();

             //Дополнительные свойства
             if (additionalPropsForTask != null)
             {
                 newTaskProps.AddRange(additionalPropsForTask);
             }

             //Исполнитель
             var executorDispName = string.Empty;
             if ((this.Fields & TaskInfoFields.Executor) != 0)
             {
                 // The executor's display name is looked up only when the executor is flagged;
                 // otherwise the executor part of the title stays empty.
                 executorDispName = session.ObjectDataManager.GetObjectDisplayName(this.Executor);
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.Executor, PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR));
             }

             //Связанный документ
             if ((this.Fields & TaskInfoFields.LinkedDocument) != 0)
             {
                 // The main linked document is written under a route-point attribute tag, not a
                 // CA_Task one.
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.LinkedDocument, BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag));
             }
             //Связанные документы
             if ((this.Fields & TaskInfoFields.LinkedDocuments) != 0)
             {
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.LinkedDocuments, PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENTS));
             }
             // Примечания
             if ((this.Fields & TaskInfoFields.Notes) != 0)
             {
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.Notes, PropertyTags.CA_Task.EDMS_FIELD_NOTE));
             }
             // Срок исполнения плана
             if ((this.Fields & TaskInfoFields.PlannedExecutionDate) != 0)
             {
                 // This is the absolute deadline. If DueDate is also flagged, a relative
                 // correction entry is written as well, so a task can carry both.
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.PlannedExecutionDate, PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE));
             }
             //Задание имеет срок относительно Старта
             if ((this.Fields & TaskInfoFields.DueDate) != 0)
             {
                 // The cast truncates toward zero: 2.9 days gives 2, and -1.5 days gives -1,
                 // producing "-1.00:00:00", which DateTimeCorrectionInfoHolder.Deserialize would
                 // drop as negative if the entry were read back through it.
                 var daysDueDate = (int)DueDate.TotalDays;
                 var correntionDateDict = string.Format(TASK_TERM_PATTERN_DAYS, daysDueDate);
                 // Stored as a one-element string array, the same string[] form that
                 // DateTimeCorrectionInfoHolder.Serialize produces.
                 newTaskProps.Add(ObjectPropertyBuilder.Create(new string[] { correntionDateDict }, PropertyTags.EDMS_Routes_BasePoint.DateCorrections));
             }
             //Тема
             if ((this.Fields & TaskInfoFields.Subject) != 0)
             {
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.Subject, PropertyTags.CA_Task.PR_SUBJECT));
             }
             //тип задания
             var taskTypeNmae = string.Empty;
             if ((this.Fields & TaskInfoFields.TaskType) != 0)
             {
                 // This name also becomes the first part of the title built below.
                 taskTypeNmae = session.ObjectDataManager.GetObjectDisplayName(this.TaskType);
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.TaskType, PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE));
             }
             //Текст
             if ((this.Fields & TaskInfoFields.Text) != 0)
             {
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.Text, PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT));
             }
             //Предшествующие задания
             if ((this.Fields & TaskInfoFields.PreviousTasks) != 0)
             {
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.PreviousTasks, PropertyTags.CA_Task.EDMS_FIELD_PREVIOUS_TASKS));
             }
             //Маршрут
             if ((this.Fields & TaskInfoFields.RouteID) != 0)
             {
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.RouteID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Route.Tag));
             }
             //Автор задания
             if ((this.Fields & TaskInfoFields.Author) != 0)
             {
                 newTaskProps.Add(ObjectPropertyBuilder.Create(this.Author, PropertyTags.CA_Task.EDMS_FIELD_WORKER));
             }

             //заголовок задания в формате [Вид задания]. [Исполнитель]
             if (string.IsNullOrWhiteSpace(taskTypeNmae))
             {
                 // Falls back to the CA_Task category's display name when TaskType is unflagged or
                 // its name is empty or whitespace.
                 taskTypeNmae = session.ObjectDataManager.GetObjectDisplayName(CA_Task.CategoryId);
             }
             // For example, a type named "Review" and an executor named "Executor 1" give "Review.
             // Executor 1"; with no executor flagged the title is "Review. ".
             var displayName = string.Format("{0}. {1}", taskTypeNmae, executorDispName);
             // Title and category are added even when the mask is empty. The category is always
             // CA_Task's, whatever TaskType holds, since TaskType is written only as a separate
             // property.
             newTaskProps.Add(ObjectPropertyBuilder.Create(displayName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
             //Категория
             newTaskProps.Add(ObjectPropertyBuilder.Create(CA_Task.CategoryId, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

             return newTaskProps.ToArray();
         }

         /// <summary>
         /// Создает задачу на основании TaskInfo
         /// </summary>
         /// <param name="session">Текущая сессия</param>
         /// <param name="parentObjectID">OID объекта-владельца, по отношению к которому будет создано задание</param>
         /// <param name="parentObjectHierarchy">В какую иерархию будет помещено задание</param>
         /// <param name="additionalPropsForTask">Дополнительные свойства создаваемого задания.</param>
         /// <returns>OID задания</returns>
         public DS.OID CreateTask(ApplicationServer.ISession session, DS.OID parentObjectID, DS.TPropertyTag parentObjectHierarchy, params DS.ObjectProperty[] additionalPropsForTask)
         {
             // создадим задачу
             var newTaskProps = this._CreateTaskProperties(session, additionalPropsForTask);
             // Validate is not called here, so missing required fields produce a task without
             // those properties rather than an error. The object is created under parentObjectID
             // in the hierarchy given by parentObjectHierarchy, and its OID is returned.
             return session.ObjectDataManager.CreateObject(parentObjectID, parentObjectHierarchy, newTaskProps);
         }

        #region Protected Fields

        /// <summary>
        /// Backing fields are protected, so subclasses can change values without setting the
        /// matching flags.
        /// </summary>
        protected TaskInfoFields _Fields;
        protected DS.OID _AuthorID;
        protected DS.OID _TaskType;
        protected DS.OID _Executor;
        protected string _Subject;
        protected string _Text;
        protected string _Notes;
        protected System.DateTime _PlannedExecutionDate;
        protected DS.OID _LinkedDocument;
        protected DS.OID[] _LinkedDocuments;
        protected string _ReportText;
        protected System.DateTime _ReportDate;
        protected DS.OID _RouteID;
        protected System.TimeSpan _DueDate;
        protected TaskInfoOptions _Options;
        protected DS.OID[] _PreviousTasks;

        #endregion
    }
}
