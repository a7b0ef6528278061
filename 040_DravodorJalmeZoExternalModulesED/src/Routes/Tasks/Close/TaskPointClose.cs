/*
 * Closes a task as read. It fetches the task's author, executor, route, executor list, acting
 * executor, original executor and type, and it refuses a task that already has a finish date. It
 * then writes the finish date, plus an optional report date and acting executor, inside a
 * transaction. When the task has no route, or its type is a notification, it hands the task to
 * ITaskMoveToFinished. CloseExaminationTask and the two-argument Close both pass through to the
 * four-argument Close.
 */
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using DS;

using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Close
{
    /// <summary>
    /// Закрытие задания как прочитанного.
    /// </summary>
    internal class TaskPointClose :
        ITaskPointClose
    {
        private ITaskTypeManager _TaskTypeManager;
        private ITaskMoveToFinished _TaskMoveToFinished;

        public TaskPointClose(ITaskTypeManager taskTypeManager,
                              ITaskMoveToFinished taskMoveToFinished) {
            // Both collaborators are required, because Close uses the task type manager for the
            // notification check and the mover for finishing.
            _TaskTypeManager = taskTypeManager ?? throw new System.ArgumentNullException("taskTypeManager");
            _TaskMoveToFinished = taskMoveToFinished ?? throw new System.ArgumentNullException("taskMoveToFinished");
        }

        #region CloseExaminationTask /ANLNSH-I/--462, /ANLNSH-I/--958
        /// <summary>
        /// Returns true only for Examination tasks, which are closed with the report date forced to
        /// the close time; any other type is left untouched and gives false.
        /// </summary>
        public bool CloseExaminationTask(ISession userSession, OID taskID, OID taskTypeID, OID actingUserID)
        {
            bool result = false;
            if (taskTypeID.IsEquals(Documents.Task.TaskType.Examination))
            {
                this.Close(userSession, taskID, true, actingUserID);
                result = true;
            }
            return result;
        }
        #endregion

        #region ITaskPointClose
        /// <summary>
        /// The interface overload closes without a report date and without an acting user.
        /// </summary>
        public void Close(ISession userSession, OID taskID)
        {
            this.Close(userSession, taskID, false, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified);
        }

        #endregion

        #region Close
        /// <summary>
        /// Author comes from EDMS_FIELD_WORKER and worker from EDMS_FIELD_EXECUTOR. Both are read
        /// with the indexer and are required, while the properties marked Option are read with
        /// TryGet calls.
        /// </summary>
        public void Close(ISession userSession, OID taskID, bool forceReportDate, OID actingUserID) //ANLNSH-I/--521; ANLNSH-I/--462 ;/ANLNSH-I/--958
        {
            var mng = userSession.ObjectDataManager;
            var propsReq = new PropertiesRequest(
                        taskID,
                            mng,
                                PropertyTags.CA_Task.EDMS_FIELD_WORKER,
                                PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR,
                                PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL, /*Option*/
                                RoutePoint.Attributes.Route.Tag, /*Option*/
                                RoutePoint.Attributes.Executors.Tag, /*Option*/
                                RoutingDocuments.Schema.PointWithActingInformation.Attributes.ActingExecutor.Tag, /*Option*/
                                PropertyTags.CA_Task.OriginalExecutor,
                                PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE
                            );

            ObjectProperty finishDate;
            // An existing finish date means the task was already closed, and the exception stops
            // any second write.
            var alreadyClosed = propsReq.TryGetPropertyValue(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL, out finishDate);
            if (alreadyClosed)
            {
                throw new System.Exception(Resources.TaskAlreadyClosed);
            }

            OID author, worker;
            var p = propsReq[PropertyTags.CA_Task.EDMS_FIELD_WORKER];
            author = p.Value.GetoidVal();
            p = propsReq[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR];
            worker = p.Value.GetoidVal();
            ObjectProperty list;
            OID[] executors = null;
            if (propsReq.TryGetPropertyValue(RoutePoint.Attributes.Executors.Tag, out list))
            {
                executors = list.Value.GetMVoidVal();
            }

            // Commit runs only when a transaction object was returned, so the null check covers
            // the case where none was started here.
            using (ITransaction tr = userSession.TransactionManager.BeginTransactionIfNotExist())
            {
                var props = new System.Collections.Generic.List<ObjectProperty>();
                // A single timestamp is used, so the finish date and any forced report date are
                // equal. For example, both receive the same local time.
                System.DateTime now = userSession.UTCTime;
                System.DateTime finish = now.ToLocalTime();
                ObjectProperty p1 = ObjectPropertyBuilder.Create(finish,
                                                                 PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL);
                props.Add(p1);
                if (forceReportDate) { //ANLNSH-I/--521
                    props.Add(ObjectPropertyBuilder.Create(finish, PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE));
                }
                OID actingExecutor = default(OID);
                // The acting user is recorded only when one is given and the task doesn't already
                // have an acting executor, so an existing value is never overwritten.
                if (!actingUserID.IsEmptyOrUnspecified() && //ANLNSH-I/--958
                      !propsReq.TryGetValue(RoutingDocuments.Schema.PointWithActingInformation.Attributes.ActingExecutor.Tag, out actingExecutor)) {
                    props.Add(ObjectPropertyBuilder.Create(actingUserID, RoutingDocuments.Schema.PointWithActingInformation.Attributes.ActingExecutor.Tag));
                }
                // The properties are written before the move step, so MoveToFinished runs against
                // a task that already carries its finish date.
                mng.SetProperties(taskID, props.ToArray());

                OID taskType = default(OID);
                // When the type is missing, taskType stays default(OID) and goes on to the
                // notification check and to MoveToFinished in that form.
                propsReq.TryGetValue(PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE, out taskType);

                // и отправка на следующий шаг
                var turnToRoutePoint = propsReq.TryGetPropertyValue(RoutePoint.Attributes.Route.Tag, out p1);
                // Tasks without a route, and notification tasks, are finished here. For routed
                // non-notification tasks, this method only writes the properties.
                if ((!turnToRoutePoint) ||
                     (_TaskTypeManager.TaskTypeIsNotification(taskType))) {
                    OID originalExecutor = default(OID);
                    propsReq.TryGetValue(PropertyTags.CA_Task.OriginalExecutor, out originalExecutor);
                    // When the task has no Executors property, executors is null here.
                    _TaskMoveToFinished.MoveToFinished(taskID, taskType, author, worker, originalExecutor, executors);
                }

                if (tr != null)
                {
                    tr.Commit();
                }
            }
        }
        #endregion
    }
}
