/*
 * Extends TaskPointEx2 with the task's Active flag and its original executor, read from two extra
 * positions in the same property fetch. The base reads its positions first, and this class then
 * checks positions 8 and 9. Both new getters call _Load before returning their fields.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using DS;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Accept
{
    /// <summary>
    /// Добавлена проверка поля RoutePoint.Attributes.Active.Tag
    /// </summary>
    internal class TaskPointEx3 :
        TaskPointEx2
    {
        /// <summary>
        /// False by default, so a task whose Active property isn't returned reads as inactive.
        /// </summary>
        private bool _Active;
        private OID _OriginalExecutor = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        /// <summary>
        /// The first eight entries must stay identical to TAGS_FOR_GETPROPS_EX2 and in the same
        /// order, because base._ProcessGetPropsResult reads positions 3 to 7 of whatever array this
        /// override supplies. New tags go at the end: Active at 8 and OriginalExecutor at 9.
        /// </summary>
        protected static readonly TPropertyTag[] _TAGS_FOR_GETPROPS_EX3 = new TPropertyTag[] {   RoutePoint.Attributes.Executor.Tag, 
                                                                                        PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL,
                                                                                        RoutePoint.Attributes.ExecutorExaminationDate.Tag,
                                                                                        RoutePoint.Attributes.StartDate.Tag,
                                                                                        PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
                                                                                        PropertyTags.CA_Task.EDMS_FIELD_WORKER,
                                                                                        PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                                                                                        PropertyTags.CA_Task.EDMS_FIELD_AUTHOR_FINISH_DEADLINE_REAL,
                                                                                        RoutePoint.Attributes.Active.Tag,
                                                                                        PropertyTags.CA_Task.OriginalExecutor, //#105, ANLNSH-I--738
                                                                                    };

        public TaskPointEx3(IObjectDataManager obj, OID taskID) : 
            base(obj, taskID)
        {
        }

        /// <summary>
        /// Replaces the base tag list, so a single fetch covers the fields of both classes.
        /// </summary>
        override protected TPropertyTag[] _PropertyTags {
            get {
                return _TAGS_FOR_GETPROPS_EX3;
            }
        }

        /// <summary>
        /// Calls the base first so the inherited fields are filled from the same array, then
        /// handles the two appended positions.
        /// </summary>
        protected override void _ProcessGetPropsResult(ObjectProperty[] props)
        {
            base._ProcessGetPropsResult(props);
            if (props[8].PropertyTag.IsEquals(RoutePoint.Attributes.Active.Tag)) {
                _Active = props[8].Value.GetbVal();
            }
            // Unspecified stays here when the task has no OriginalExecutor property.
            if (props[9].PropertyTag.IsEquals(PropertyTags.CA_Task.OriginalExecutor)) {
                _OriginalExecutor = props[9].Value.GetoidVal();
            }
        }

        public bool Active {
            get {
                _Load();
                return _Active;
            }
        }

        //ANLNSH-I--738
        public OID OriginalExecutor {
            get {
                _Load();
                return _OriginalExecutor;
            }
        }
    }
}
