/*
 * RoutePoint holds the settings of one task in a route and writes it to the object store as a
 * child of a route. The constructor checks and stores the required values and fixes the point ID,
 * and the settable properties hold optional settings. Create turns all of these into a property
 * list and creates the point object under the route's RoutePoints attribute with that ID. Author
 * and Active read stored values back from the object store, so they work only once the point
 * object exists. The two mapping methods translate between task types and point categories in both
 * directions.
 */
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils
{
    /// <summary>
    /// Manages a route point
    /// </summary>
    public class RoutePoint
    {
        /// <summary>
        /// Object store used both to create the point in Create and to read Author and Active back.
        /// </summary>
        private IObjectDataManager _Obj;
        private OID _PointID;
        /// <summary>
        /// Filled by Create from the task type; nothing in this class reads it before that.
        /// </summary>
        private OID _PointCategoryID;
        private OID _ExecutorID;
        private OID _DocumentID;
        private string _Content;
        private TaskTypes _TaskType;
        /// <summary>
        /// Cache for the Author getter; it stays empty until the first read and is never filled
        /// from AuthorForCreation.
        /// </summary>
        private OID _AuthorID;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="pointID">ID of the point (if not specified, it is generated automatically)</param>
        /// <param name="documentID">ID of the linked document</param>
        /// <param name="taskType">Task type</param>
        /// <param name="executorID">Task executor</param>
        /// <param name="content">Task text</param>
        public RoutePoint(IObjectDataManager obj, OID pointID, OID documentID, TaskTypes taskType, OID executorID, string content)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _TaskType = taskType;
            _DocumentID = documentID;
            // The document and executor must be non-empty IDs and content must be non-null, though
            // an empty string is accepted.
            if (_DocumentID.IsEmptyOrUnspecified()) throw new ArgumentException("documentID");
            _ExecutorID = executorID;
            if (_ExecutorID.IsEmptyOrUnspecified()) throw new ArgumentException("executorID");
            if (content == null) throw new ArgumentNullException("content");
            _Content = content;

            _PointID = pointID;

            // An empty or unspecified point ID is replaced by a new one generated from the route
            // storage base, so ID already has its final value before Create runs and callers can
            // refer to the point ahead of its creation.
            if (_PointID.IsEmptyOrUnspecified())
                _PointID = ApplicationServer.Converters.OID.NewOID(RoutesStorage.OID._base);
        }

        /// <summary>
        /// Task executor
        /// </summary>
        public OID Executor
        {
            get
            {
                return _ExecutorID;
            }
        }

        /// <summary>
        /// Enable point closing notification
        /// </summary>
        public bool? PointCloseNotification { get; set; }

        /// <summary>
        /// Mode Notification
        /// </summary>
        public bool? NotificationMode { get; set; }

        /// <summary>
        /// Task author
        /// </summary>
        public OID Author
        {
            get
            {
                // Loaded on first access and cached afterwards, so a later change to the stored
                // author is not seen by this instance.
                if (_AuthorID.IsEmptyOrUnspecified())
                {
                    var prp = _Obj.GetProperties(this.ID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag);
                    if (prp == null) throw new ApplicationException(string.Format(Resources.PointNotExists, this.ID.ToStringRepresentation()));
                    // A null result means the point itself is missing; otherwise the first
                    // returned property must carry the Author tag, and any other tag in that
                    // position is reported as a point without an author.
                    if (!prp[0].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag)) throw new ApplicationException(string.Format(Resources.PointNoAuthorField, this.ID.ToStringRepresentation()));
                    this._AuthorID = prp[0].Value.GetoidVal();
                }
                return _AuthorID;
            }
        }

        /// <summary>
        /// points fields protection settings
        /// </summary>
        public string[] ProtectionSettings {get;set;}

        /// <summary>
        /// Task author(usefull when work as administrator, because author must be created point
        /// </summary>
        public OID AuthorForCreation { get; set; }   

        /// <summary>
        /// ID of the task (route point)
        /// </summary>
        public OID ID
        {
            get
            {
                return _PointID;
            }
        }

        /// <summary>
        /// Whether the task is active or not (not yet completed)
        /// </summary>
        public bool Active
        {
            get
            {
                // Both tags are requested and the results are read by position, the first for
                // Active and the second for FinishDate.
                var prp = _Obj.GetProperties(this.ID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Active.Tag, BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag);
                if (prp == null) throw new ApplicationException(string.Format(Resources.PointNotExists, this.ID.ToStringRepresentation()));
                var rez = false;
                if (prp[0].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.Active.Tag)) rez = prp[0].Value.GetbVal();
                // A present finish date overrides the flag, so a point stored with Active true and
                // a FinishDate reads as inactive; with no Active entry the result stays false.
                if (prp[1].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag)) rez = false;
                return rez;
            }
        }

        /// <summary>
        /// Determines the type of task from the point_category
        /// </summary>
        /// <param name="pointCategory"></param>
        /// <returns></returns>
        public static TaskTypes GetTaskTypeFromCategory(OID pointCategory)
        {
            // A category that matches none of the checks gives Unspecified, which the category
            // lookup used by Create rejects.
            var rez = TaskTypes.Unspecified;
            if (pointCategory.IsEquals(ExecutionAutoClosePoint.Category.OID)) rez = TaskTypes.ExecutionAutoClose;
            else if (pointCategory.IsEquals(ExecutionPoint.Category.OID)) rez = TaskTypes.ExecutionManualClose;
            else if (pointCategory.IsEquals(ExaminationPoint.Category.OID)) rez = TaskTypes.Examination;
            else if (pointCategory.IsEquals(EDMS_Approval.Category.OID)) rez = TaskTypes.Approval;
            else if (pointCategory.IsEquals(Schema.Approval.Signature.Category.OID)) rez = TaskTypes.Signature;
            else if (pointCategory.IsEquals(Schema.Approval.Registration.Category.OID)) rez = TaskTypes.Registration;
            else if (pointCategory.IsEquals(Schema.Resolution.Category.OID)) rez = TaskTypes.Resolution;
            return rez;
        }

        /// <summary>
        /// Determines the point category from its type
        /// </summary>
        /// <returns></returns>
        private OID _GetPointCategoryFromTaskType(TaskTypes taskType, out string pointNamePattern, out OID taskTypeID)
        {
            var categoryOID = ApplicationServer.Converters.OID.Unspecified;
            // Each supported task type yields its point category, a display-name pattern and a
            // task type ID together; Unspecified and any other value throw ArgumentException
            // before anything is written.
            switch (taskType)
            {
                case TaskTypes.ExecutionAutoClose:
                    categoryOID = ExecutionAutoClosePoint.Category.OID;
                    pointNamePattern = Resources.PointNameExecutionAuto;
                    taskTypeID = Schema.Documents.Task.TaskType.ExecutionAutoClose;
                    break;
                case TaskTypes.ExecutionManualClose:
                    categoryOID = ExecutionPoint.Category.OID;
                    pointNamePattern = Resources.PointNameExecutionManual;
                    taskTypeID = Schema.Documents.Task.TaskType.Execution;
                    break;
                case TaskTypes.Examination:
                    categoryOID = ExaminationPoint.Category.OID;
                    pointNamePattern = Resources.PointNameReview;
                    taskTypeID = Schema.Documents.Task.TaskType.Examination;
                    break;
                case TaskTypes.Approval:
                    categoryOID = EDMS_Approval.Category.OID;
                    pointNamePattern = Resources.PointNameForApproval;
                    taskTypeID = Schema.Documents.Task.TaskType.Approval;
                    break;
                case TaskTypes.Signature:
                    categoryOID = Schema.Approval.Signature.Category.OID;
                    pointNamePattern = Resources.PointNameForSigning;
                    taskTypeID = Schema.Documents.Task.TaskType.Signing;
                    break;
                case TaskTypes.Registration:
                    categoryOID = Schema.Approval.Registration.Category.OID;
                    pointNamePattern = Resources.PointNameForRegistration;
                    taskTypeID = Schema.Documents.Task.TaskType.Registration;
                    break;
                case TaskTypes.Resolution:
                    categoryOID = Schema.Resolution.Category.OID;
                    pointNamePattern = Resources.PointNameForResolution;
                    taskTypeID = Schema.Documents.Task.TaskType.Resolution;
                    break;
                default:
                    throw new ArgumentException("taskType");
            };
            return categoryOID;
        }

        /// <summary>
        /// Creates a route point
        /// </summary>
        /// <param name="routeID">ID of the route to which we submit the point</param>
        /// <returns>Created point ID</returns>
        public OID Create(OID routeID)
        {
            OID taskTypeID;
            string name;
            // The executor's display name fills {0} of the pattern, so an Approval point is named
            // from PointNameForApproval with the executor's name inserted.
            string executorName = _Obj.GetObjectDisplayName(_ExecutorID);
            string pointNamePattern;
            // Besides returning the category, this call stores it in _PointCategoryID.
            _PointCategoryID = _GetPointCategoryFromTaskType(_TaskType, out pointNamePattern, out taskTypeID);
            name = string.Format(pointNamePattern, executorName);
            var properties = new List<ObjectProperty>();
            properties.Add(ObjectPropertyBuilder.Create(_PointCategoryID, PropertyTags.ObjectCategoryOID));
            properties.Add(ObjectPropertyBuilder.Create(name, PropertyTags.DisplayName));
            properties.Add(ObjectPropertyBuilder.Create(_DocumentID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag));
            properties.Add(ObjectPropertyBuilder.Create(_Content, Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT));
            properties.Add(ObjectPropertyBuilder.Create(_ExecutorID, Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR));
            properties.Add(ObjectPropertyBuilder.Create(routeID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Route.Tag));
            // The task type ID is written only when it is non-empty; otherwise no document type
            // attribute is set.
            if (!taskTypeID.IsEmptyOrUnspecified())
                properties.Add(ObjectPropertyBuilder.Create(taskTypeID, Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE));

            // An explicit TermDate takes precedence; DateTime.MinValue, the default of an unset
            // DateTime, means no date. Only then is a positive TermInDays used, and zero or
            // negative days add no term at all.
            if (this.TermDate != DateTime.MinValue)
                properties.Add(ObjectPropertyBuilder.Create(this.TermDate, Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE));
            else if (this.TermInDays > 0)
            {
                // The day count becomes the days part of a days.hours:minutes:seconds span, so
                // TermInDays 5 gives a string ending in "5.00:00:00 OnAfterPointsStarted"; the
                // rest of the string is fixed text.
                var strTerm = string.Format("0x852A0040 0x50A20040 {0}.00:00:00 OnAfterPointsStarted", this.TermInDays);
                properties.Add(ObjectPropertyBuilder.Create(new string[] { strTerm }, Schema.PropertyTags.EDMS_Routes_BasePoint.DateCorrections));
            }
            // Only true is written; false leaves the attribute out of the list.
            if (this.OR_Step)
                properties.Add(ObjectPropertyBuilder.Create(this.OR_Step, BusinessLogic.Routes.Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag));
            if (this.ProtectionSettings != null && this.ProtectionSettings.Length > 0)
                properties.Add(ObjectPropertyBuilder.Create(this.ProtectionSettings, ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag));
            // Additional properties are appended after the built-in ones with no check for tags
            // already present in the list.
            if (this.AdditionalProperties != null && this.AdditionalProperties.Length > 0)
                properties.AddRange(this.AdditionalProperties);
            // The Author attribute is included only when AuthorForCreation is set; otherwise the
            // list carries no author value.
            if (!this.AuthorForCreation.IsEmptyOrUnspecified())
                properties.Add(ObjectPropertyBuilder.Create(this.AuthorForCreation, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag));
            // The nullable flags are written only when they have a value, so null leaves the
            // attribute out while false is written explicitly.
            if (PointCloseNotification.HasValue)
                properties.Add(ObjectPropertyBuilder.Create(PointCloseNotification.Value, Schema.PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification));
            if (NotificationMode.HasValue)
                properties.Add(ObjectPropertyBuilder.Create(NotificationMode.Value, Schema.PropertyTags.EDMS_Routes_BasePoint.NotificationMode));
            
            // The point is created with the preselected _PointID under the route's RoutePoints
            // attribute; no links to other points are made here, RouteStep.AddToRoute adds them
            // afterwards.
            _Obj.CreateObjectWithOID(routeID, BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag, _PointID, properties.ToArray());

            // The returned ID is the same value the ID property exposes.
            return _PointID;
        }

        /// <summary>
        /// OR step in the route points
        /// </summary>
        public bool OR_Step { get; set; }
        
        /// <summary>
        /// Task execution period in days
        /// </summary>
        public int TermInDays { get; set; }

        /// <summary>
        /// Task completion date
        /// </summary>
        public DateTime TermDate { get; set; }

        /// <summary>
        /// Additional properties
        /// </summary>
        public ObjectProperty[] AdditionalProperties { get; set; }
    }
}
