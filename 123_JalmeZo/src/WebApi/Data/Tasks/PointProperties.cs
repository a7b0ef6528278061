/*
 * Loads a task object's properties through the session's object data manager into typed members,
 * and records that the executor has viewed the task. The constructor checks that the object
 * exists, resets the members to defaults, and then reads sixteen properties in a single call;
 * UpdateProperties repeats the same reset-then-read pair. Each result position is copied only when
 * its returned tag equals the requested tag, so a mismatched position keeps its default.
 * DateTime.MinValue marks a date that is not set, and the examination guard and derived classes
 * test for it. The name properties are not stored: each access asks the session for the display
 * name.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using System;
using FschemaMO = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace JalmeZo.WebApi.Data.Tasks
{
    public class PointProperties
    {
        /// <summary>
        /// Every read, write and name lookup goes through this session. The constructor assigns it
        /// first because the existence check already uses it.
        /// </summary>
        public ISession Session;

        /// <summary>
        /// Task OID
        /// </summary>
        public DS.OID OID { get; set; }
        public DS.OID RouteOID { get; set; }

        public DS.OID Author { get; set; }
        /// <summary>
        /// Each access to this property, and to the other *Name properties, makes a separate
        /// display-name lookup; the result is not cached.
        /// </summary>
        public string AuthorName { get { return Session.ObjectDataManager.GetObjectDisplayName(Author); } }

        public DS.OID Executor { get; set; }
        public string ExecutorName { get { return Session.ObjectDataManager.GetObjectDisplayName(Executor);} }

        public DS.OID Type { get; set; }
        public string TypeName { get { return Session.ObjectDataManager.GetObjectDisplayName(Type);} }
        public bool IsActive { get; set; }

        public bool IsRead { get; set; }
        public string Content { get; set; }
        public string Report { get; set; }
        public DS.OID Result { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime Deadline { get; set; }
        public DateTime ExaminationDate { get; set; }
        public DateTime ReportDate { get; set; }
        public DateTime FinishDate { get; set; }

        public DS.OID LinkedDocument { get; set; }
        public bool HasAttach { get; set; }

        /// <summary>
        /// Throws ApplicationException with the ObjectNotExist resource text when the OID does not
        /// exist, before any member is assigned.
        /// </summary>
        public PointProperties(ISession session, DS.OID oID)
        {
            Session = session;

            if (!Session.ObjectDataManager.GetExistance(oID))
            {
                throw new ApplicationException(Resourses.Resource.ObjectNotExist);
            }

            OID = oID;

            // The reset runs before the read so that any position whose tag does not match is left
            // at a known default rather than at whatever value it held before.
            InitProperties();
            GetProperties();

        }

        /// <summary>
        /// Virtual so that a subclass can drop its own cached state before the reload; the
        /// reset-then-read order must stay the same.
        /// </summary>
        public virtual void UpdateProperties()
        {
            InitProperties();
            GetProperties();
        }

        /// <summary>
        /// Получение свойств задачи.
        /// </summary>
        private void GetProperties()
        {
            // The indexes used below depend on this exact order. Inserting, removing or reordering
            // a tag here requires renumbering every result[i] check that follows.
            var result = Session.ObjectDataManager.GetProperties(OID, new[]
            {
                PropertyTags.CA_Task.EDMS_FIELD_WORKER,
                RoutePoint.Attributes.Executor.Tag,
                PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
                RoutePoint.Attributes.Active.Tag,
                RoutePoint.Attributes.Content.Tag,
                PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT,
                RoutePoint.Attributes.StartDate.Tag,
                PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                RoutePoint.Attributes.ExecutorExaminationDate.Tag,
                PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                RoutePoint.Attributes.FinishDate.Tag,
                PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENT,
                Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_HAS_ATTACH,
                RoutePoint.Attributes.Route.Tag,
                PropertyTags.EDMS_Routes_VisePoint.CoordinationResult,
                FschemaMO.PropertyTags.ObjectReaded,
            });
            
            // A null result is turned into an ApplicationException that includes the object's OID
            // in string form.
            if (result == null)
            {
                throw new ApplicationException(string.Format(Resourses.Resource.ObjectError, DS.OIDExtensions.ToStringRepresentation(OID)));
            }

            // A value is taken only when the manager returned the requested tag at this position.
            // Otherwise the default set by InitProperties remains.
            if (result[0].PropertyTag.Equals(PropertyTags.CA_Task.EDMS_FIELD_WORKER))
            {
                Author = result[0].Value.GetoidVal();
            }

            if (result[1].PropertyTag.Equals(RoutePoint.Attributes.Executor.Tag))
            {
                Executor = result[1].Value.GetoidVal();
            }

            if (result[2].PropertyTag.Equals(PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE))
            {
                Type = result[2].Value.GetoidVal();
            }

            if (result[3].PropertyTag.Equals(RoutePoint.Attributes.Active.Tag))
            {
                IsActive = result[3].Value.GetbVal();
            }

            if (result[4].PropertyTag.Equals(RoutePoint.Attributes.Content.Tag))
            {
                Content = result[4].Value.GetstrVal();
            }

            if (result[5].PropertyTag.Equals(PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT))
            {
                Report = result[5].Value.GetstrVal();
            }

            if (result[6].PropertyTag.Equals(RoutePoint.Attributes.StartDate.Tag))
            {
                // The stored value is read as a Windows file time, a 64-bit count, and converted
                // to a local DateTime. The same conversion is used for all five dates.
                StartDate = DateTime.FromFileTime(result[6].Value.GettVal()).ToLocalTime();
            }

            if (result[7].PropertyTag.Equals(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE))
            {
                Deadline = DateTime.FromFileTime(result[7].Value.GettVal()).ToLocalTime();
            }

            if (result[8].PropertyTag.Equals(RoutePoint.Attributes.ExecutorExaminationDate.Tag))
            {
                ExaminationDate = DateTime.FromFileTime(result[8].Value.GettVal()).ToLocalTime();
            }

            if (result[9].PropertyTag.Equals(PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE))
            {
                ReportDate = DateTime.FromFileTime(result[9].Value.GettVal()).ToLocalTime();
            }

            if (result[10].PropertyTag.Equals(RoutePoint.Attributes.FinishDate.Tag))
            {
                FinishDate = DateTime.FromFileTime(result[10].Value.GettVal()).ToLocalTime();
            }

            if (result[11].PropertyTag.Equals(PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENT))
            {
                LinkedDocument = result[11].Value.GetoidVal();
            }

            if (result[12].PropertyTag.Equals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_HAS_ATTACH))
            {
                HasAttach = result[12].Value.GetbVal();
            }

            if (result[13].PropertyTag.Equals(RoutePoint.Attributes.Route.Tag))
            {
                RouteOID = result[13].Value.GetoidVal();
            }

            if (result[14].PropertyTag.Equals(PropertyTags.EDMS_Routes_VisePoint.CoordinationResult))
            {
                Result = result[14].Value.GetoidVal();
            }

            if (result[15].PropertyTag.Equals(FschemaMO.PropertyTags.ObjectReaded))
            {
                IsRead = result[15].Value.GetbVal();
            }
        }

        /// <summary>
        /// Инициализация объявленных свойств задачи.
        /// </summary>
        private void InitProperties()
        {
            // These defaults are the "not set" markers that other code tests: Unspecified for
            // OIDs, MinValue for dates, false for flags and empty strings for text.
            Author = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            Executor = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            Type = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            IsActive = false;
            Content = string.Empty;
            Report = string.Empty;
            Result = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            StartDate = DateTime.MinValue;
            Deadline = DateTime.MinValue;
            ExaminationDate = DateTime.MinValue;
            ReportDate = DateTime.MinValue;
            FinishDate = DateTime.MinValue;
            LinkedDocument = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            HasAttach = false;
        }

        /// <summary>
        /// Фиксирует факт чтения задачи исполнителем.
        /// </summary>
        public void ExamineTaskByExecutor()
        {
            // A set examination date means the read flag was already written, or the loaded date
            // was already present, so the flag is written at most once per loaded state.
            if (this.ExaminationDate != DateTime.MinValue)
            {
                //задачу уже просмотрели - повторений быть не надо.  
                return;
            }

            // Only the read flag is sent to the server. ExaminationDate is then set in memory from
            // the session's UTC time converted to local, so later calls on this instance return
            // early.
            var readedFlagProp = new DS.ObjectProperty();
            readedFlagProp.PropertyTag = FschemaMO.PropertyTags.ObjectReaded;
            readedFlagProp.Value.SetbVal(true);
            this.Session.ObjectDataManager.SetProperties(this.OID, new DS.ObjectProperty[] { readedFlagProp });

            this.ExaminationDate = this.Session.UTCTime.ToLocalTime();
        }
    }
}
