/*
 * Adds lazily loaded task fields on top of TaskPointEx: the _PropertyTags override supplies a
 * longer tag list, and _ProcessGetPropsResult reads the returned property array by position. Each
 * position is checked against the tag expected there before its value is used, so a missing
 * property leaves its field at the default. Activated, TaskType, Author, AuthorFinishDeadline and
 * IsReported call _Load before reading their fields. ExecutorCategory and Executors skip _Load and
 * query _Obj themselves on first use, each keeping its own cache.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified.DueDateModify;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.TemplateLibrary;

using DS;

using System;
using System.Collections.Generic;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified
{
    internal class TaskPointEx2 :
        TaskPointEx
    {
        /// <summary>
        /// Order matters: this class reads entries 3 to 7 by index and leaves entries 0 to 2 to
        /// base._ProcessGetPropsResult, so reordering or inserting tags shifts every index read
        /// below.
        /// </summary>
        public static readonly TPropertyTag[] TAGS_FOR_GETPROPS_EX2 = new TPropertyTag[]{    RoutePoint.Attributes.Executor.Tag, 
                                                                                                PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL,
                                                                                                RoutePoint.Attributes.ExecutorExaminationDate.Tag,
                                                                                                RoutePoint.Attributes.StartDate.Tag,
                                                                                                PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
                                                                                                PropertyTags.CA_Task.EDMS_FIELD_WORKER,
                                                                                                PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                                                                                                PropertyTags.CA_Task.EDMS_FIELD_AUTHOR_FINISH_DEADLINE_REAL};

        /// <summary>
        /// Set only from the presence of StartDate in the result; the date value itself is never
        /// read.
        /// </summary>
        private bool _Activated;
        private OID _TaskType = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private OIDSet _ExecutorsIDs;
        /// <summary>
        /// DateTime.MinValue stays here when no report date was returned, and IsReported treats
        /// that as not reported.
        /// </summary>
        private DateTime _ReportDate;
        /// <summary>
        /// Unspecified until ExecutorCategory first finds a category; a failed lookup leaves it
        /// Unspecified, so the next call queries again.
        /// </summary>
        private OID _ExecutorCategory = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private OID _Author = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private OID _AuthorFinishDeadline = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        public TaskPointEx2(IObjectDataManager obj, OID taskID) :
            base(obj, taskID)
        {
        }

        override protected TPropertyTag[] _PropertyTags {
            get {
                return TAGS_FOR_GETPROPS_EX2;
            }
        }

        /// <summary>
        /// A tag mismatch at an index is taken as that property being absent, and the matching
        /// field keeps its default.
        /// </summary>
        protected override void _ProcessGetPropsResult(ObjectProperty[] props)
        {
            base._ProcessGetPropsResult(props);
            // Finding StartDate at position 3 marks the task as activated.
            if (props[3].PropertyTag.IsEquals(RoutePoint.Attributes.StartDate.Tag)) {
                //RoutePoint.Attributes.StartDate.Tag
                _Activated = true;
            }
            if (props[4].PropertyTag.IsEquals(PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE)) {
                _TaskType = props[4].Value.GetoidVal();
            }
            if (props[5].PropertyTag.IsEquals(PropertyTags.CA_Task.EDMS_FIELD_WORKER)) {
                _Author = props[5].Value.GetoidVal();
            }
            if (props[6].PropertyTag.IsEquals(PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE)) {
                // The stored value is a Windows file time, converted to a DateTime before it is
                // kept.
                _ReportDate = DateTime.FromFileTime(props[6].Value.GettVal()).ToLocalTime();
            }
            if (props[7].PropertyTag.IsEquals(PropertyTags.CA_Task.EDMS_FIELD_AUTHOR_FINISH_DEADLINE_REAL)) {
                _AuthorFinishDeadline = props[7].Value.GetoidVal();
            }
        }

        public bool Activated {
            get {
                _Load();
                return _Activated;
            }
        }

        public OID TaskType {
            get {
                _Load();
                return _TaskType;
            }
        }

        /// <summary>
        /// Reads the category of the Executor object from the base class with a separate
        /// GetProperties call. Only a returned, matching first property is cached, so the lookup
        /// repeats on each call until it succeeds.
        /// </summary>
        public OID ExecutorCategory {
            get {
                if (!_ExecutorCategory.IsEmptyOrUnspecified()) {
                    return _ExecutorCategory;
                }
                var props = _Obj.GetProperties(Executor, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
                if ((props != null) &&
                     (props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))) {
                    _ExecutorCategory = props[0].Value.GetoidVal();
                }
                return _ExecutorCategory;
            }
        }

        public OID Author {
            get {
                _Load();
                return _Author;
            }
        }

        public OID AuthorFinishDeadline {
            get {
                _Load();
                return _AuthorFinishDeadline;
            }
        }

        /// <summary>
        /// Built once from the children under the Executors tag. When GetChildren returns null, an
        /// empty set is cached and never refilled.
        /// </summary>
        public OIDSet Executors {
            get {
                if (_ExecutorsIDs == null) {
                    _ExecutorsIDs = new OIDSet();
                    var oids = _Obj.GetChildren(ID, RoutePoint.Attributes.Executors.Tag);
                    if (oids != null) {
                        _ExecutorsIDs.AddRange(oids);
                    }
                }
                return _ExecutorsIDs;
            }
        }

        /// <summary>
        /// Using Executors here loads and caches the executor set on the first call.
        /// </summary>
        public bool UserInExecutors(OID userID)
        {
            return Executors.ContainsKey(userID);
        }

        /// <summary>
        /// True once the loaded report date differs from DateTime.MinValue.
        /// </summary>
        public bool IsReported {
            get {
                _Load();
                return _ReportDate != DateTime.MinValue;
            }
        }

        /// <summary>
        /// Проверка нужно ли закрывать задание, как прочитанное на дату отправки
        /// </summary>        
        public bool IsAutoClose(Tasks.ITaskTypeManager taskTypeManager)
        {
            // Reading TaskType triggers _Load. A task type that is absent from TaskTypeRecords
            // gives false, so such tasks are never auto-closed.
            var taskTypeID = TaskType;
            TaskType t;
            if (taskTypeManager.TaskTypeRecords.TryGetValue(taskTypeID, out t)) {
                return t.IsAutoClose;
            }
            return false;
        }
    }
}
