/*
 * Handles two route manager notifications for task points of the EDMS base point category. After
 * points start, a point counts as deliverable when it is active, has a start date and has no
 * finish date, or when it is an examination point waiting for an executor report. For those points
 * it loads the full task properties in one batch, delivers each task and optionally raises a
 * delivery event. After points finish, it reads author, executor, display name, executor list,
 * document type and original executor, moves the task to finished and deletes its BackColorStyle
 * property. A failure on one point is logged and does not stop the others.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using TraceSources = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using EdmsPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using RoutePointInfo = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RoutePoint;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    /// <summary>
    /// Обработчик событий, связанных с доставкой и обработкой задач на исполнение
    /// </summary>
    internal class Processor :
        BaseRouteEventsReciever
    {
        /// <summary>
        /// Оповещатель - делает запись в таблицу по событию о доставке
        /// </summary>
        private TaskNotifier _TaskNotifier;

        /// <summary>
        /// Performs task delivery; it is required, and the constructor throws on null.
        /// </summary>
        private ITaskDeliveryInternal _TaskDeliveryInternal;

        /// <summary>
        /// Moves finished tasks; it is required, and the constructor throws on null.
        /// </summary>
        private ITaskMoveToFinished _TaskMoveToFinished;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Processor(ISession session, ITaskDeliveryInternal taskDeliveryInternal, TaskNotifier taskNotifier,
                         ITaskMoveToFinished taskMoveToFinished) : base(
            session, RouteManagerEventType.OnAfterPointsStarted | RouteManagerEventType.OnAfterPointsFinished,
            "Tasks.Processor", TraceSources.Main.Instance)
        {
            _TaskDeliveryInternal = taskDeliveryInternal ?? throw new ArgumentNullException("taskDeliveryInternal");
            // The notifier is optional and may be null; delivery then proceeds without sending
            // delivery events.
            _TaskNotifier = taskNotifier;

            _TaskMoveToFinished = taskMoveToFinished ?? throw new ArgumentNullException("taskMoveToFinished");
        }

        /// <summary>
        /// Добавление задачи во фронт исполнения (конверт и задача)
        /// </summary>
        protected override void _OnAfterPointsStarted(IRouteContext evContext, params OID[] pointsOIDs)
        {
            // выбираем относящиеся к задачам для исходящего маршрута и задачам для входящего маршрута точки после старта
            // на эти точки создаём задачи в БД в соответсвии с настройками точек
            // по произведённым действиям генерируются события о доставке задач на точку
            // оставшиеся точки выполняют обычные действия после начала выполнения точки, принятые в системе маршрутизации

            OID[] taskPointsOIDs;
            RoutePointInfo[] taskRoutePoints;
            // Returns the subset of pointsOIDs in the EDMS base point category, with
            // taskRoutePoints filled in parallel, so taskRoutePoints[i] describes
            // taskPointsOIDs[i].
            taskPointsOIDs = RoutePointsByCategory.FilterByCategory(evContext,
                                                                    EDMS_Routes_BasePoint.CategoryId,
                                                                    pointsOIDs,
                                                                    out taskRoutePoints);

            // None of the started points is a task point, so there is nothing to deliver.
            if (taskPointsOIDs == null || taskPointsOIDs.Length == 0)
            {
                return;
            }

            // Дополнительно находим точки визирования и согласования
            OID[] examinationPoints;
            RoutePointInfo[] examinationRoutePoints;
            // Examination points are filtered from the same input; only their ids are used below,
            // for membership tests.
            examinationPoints = RoutePointsByCategory.FilterByCategory(evContext,
                                                                       ExaminationPoint.Category.OID,
                                                                       pointsOIDs,
                                                                       out examinationRoutePoints);

            List<OID> ePoints = new List<OID>();

            if (examinationPoints != null && examinationPoints.Length > 0)
            {
                ePoints.AddRange(examinationPoints);
            }

            IObjectDataManager datamgr = _Session.ObjectDataManager;

            // Получаем признак "Активна" для каждой точки
            // + проверяем, что каждая точка - это задача (c датой начала), а не конверт (без даты начала) - анализ свойств StartDate и FinishDate!

            ObjectProperty[][] taskProps = datamgr.GetProperties(taskPointsOIDs, _POINTS_TAGS_AFTER_POINTS_STARTED);

            // Every entry starts false, so a point whose property row is null (deleted) is never
            // treated as active.
            bool[] activePoints = new bool[taskPointsOIDs.Length];

            for (int i = 0; i < taskProps.Length; i++)
            {
                ObjectProperty[] props = taskProps[i];

                if (props != null) // иначе - deleted point
                {
                    OID objectID = taskPointsOIDs[i];

                    // A property counts as present only when it comes back under the requested tag
                    // at that position.
                    if (props[0].PropertyTag.IsEquals(RoutePoint.Attributes.Active.Tag))
                    {
                        activePoints[i] = props[0].Value.GetbVal();
                    }

                    // The start and finish checks can only clear the flag, so the result is Active
                    // && has StartDate && has no FinishDate.
                    if (!props[1].PropertyTag.IsEquals(RoutePoint.Attributes.StartDate.Tag))
                    {
                        TraceSources.Main.Instance.TraceInformation(
                            "Tasks.Processor.DeliverTask id={0} - point has NO start date!",
                            objectID.ToStringRepresentation());
                        activePoints[i] = false;
                    }

                    // Example: Active=true with StartDate and FinishDate both set gives false, and
                    // the point is skipped below unless it is an examination point waiting for a
                    // report.
                    if (props[2].PropertyTag.IsEquals(RoutePoint.Attributes.FinishDate.Tag))
                    {
                        TraceSources.Main.Instance.TraceInformation(
                            "Tasks.Processor.DeliverTask id={0} - point has finish date!",
                            objectID.ToStringRepresentation());
                        activePoints[i] = false;
                    }
                }
            }

            // Two parallel lists: entry j of processedIds and processedRoutePoints refer to the
            // same point, and so later does objectsProps[j].
            List<OID> processedIds = null;
            List<RoutePointInfo> processedRoutePoints = null;

            for (int i = 0; i < taskPointsOIDs.Length; i++)
            {
                OID id = taskPointsOIDs[i];

                bool isWaitingForExecutorReport = false;

                // For examination points, the WaitingForExecutorReport flag is read with a
                // separate query per point; it is taken only if returned under its own tag.
                if (ePoints.Contains(id))
                {
                    // Точка является точкой визирования или согласования.
                    ObjectProperty[] watingForExecutorReportProp = datamgr.GetProperties(id, new[] {ExaminationPoint.Attributes.WaitingForExecutorReport.Tag});
                    if (watingForExecutorReportProp != null && watingForExecutorReportProp.Length > 0 && watingForExecutorReportProp[0].PropertyTag.IsEquals(ExaminationPoint.Attributes.WaitingForExecutorReport.Tag))
                    {
                        isWaitingForExecutorReport = watingForExecutorReportProp[0].Value.GetbVal();
                    }
                }

                // Example: an examination point with Active=false but
                // WaitingForExecutorReport=true still gets a task; a plain task point with
                // Active=false is skipped.
                if (!isWaitingForExecutorReport && !activePoints[i])
                {
                    // точка не активна, пропускаем её
                    TraceSources.Main.Instance.TraceInformation("Tasks.Processor.DeliverTask id={0} - point NOT ACTIVE, skipping", id.ToStringRepresentation());
                    continue;
                }

                TraceSources.Main.Instance.TraceInformation("Tasks.Processor.DeliverTask id={0}", id.ToStringRepresentation());
                
                RoutePointInfo routePoint = taskRoutePoints[i];
                // This loop is outside any per-point try, so a missing RoutePointInfo aborts the
                // whole handler with ApplicationException, including points already collected.
                if ((object)routePoint == null)
                {
                    throw new ApplicationException("taskID: " + id.ToStringRepresentation() + " routePoint == null");
                }

                if (processedIds == null)
                {
                    // создаём коллекции при возникновении первой необработанной задачи (точки до старта не обрабатываются)
                    processedIds = new List<OID>(taskPointsOIDs.Length);
                    processedRoutePoints = new List<RoutePointInfo>(taskPointsOIDs.Length);
                }

                processedIds.Add(id);
                processedRoutePoints.Add(routePoint);
            }

            // Reached when every task point was skipped as inactive.
            if (processedIds == null || processedIds.Count == 0)
            {
                return;
            }

            OID[] pointsToGetPropertiesFrom = processedIds.ToArray();
            // One batched read for all deliverable points; row i belongs to
            // pointsToGetPropertiesFrom[i].
            ObjectProperty[][] objectsProps =
                datamgr.GetProperties(pointsToGetPropertiesFrom, TaskPointEx2.TAGS_FOR_GETPROPS_EX2);

            for (int i = 0; i < pointsToGetPropertiesFrom.Length; i++)
            {
                OID id = pointsToGetPropertiesFrom[i];

                // Each point is delivered inside its own try, so an exception is traced, written
                // to the monitoring log, and the loop moves on to the next point.
                try
                {
                    ObjectProperty[] props = objectsProps[i];

                    if (props == null)
                    {
                        // A null row means the point disappeared after the first read; throwing
                        // sends it to the same error logging as a delivery failure.
                        throw new ObjectNotExists("taskID " + id.ToStringRepresentation());
                    }

                    RoutePointInfo routePoint = processedRoutePoints[i];

                    // The wrapper is given the properties loaded above before it is passed to
                    // delivery with the point's category and linked document.
                    TaskPointEx2 routePointEx = new TaskPointEx2(_Session.ObjectDataManager, id);
                    routePointEx.AttachProperties(props);
                    //  attention Проверка на безопасность будет выполняться в слое доставки.
                    _TaskDeliveryInternal.Deliver(id, routePointEx, routePoint.CategoryOID, routePoint.LinkedDocument);
                    // The delivery event is sent only after Deliver returns without throwing.
                    if ((object)_TaskNotifier != null)
                    {
                        _TaskNotifier.SendEvent(id);
                    }
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError(
                        "Tasks.Processor.DeliverTask id={0} failed:{1}", id.ToStringRepresentation(), ex);
                    _Session.WorkablingMonitoring.Logging("EDMS.RoutingDocuments",
                                                          "Tasks.Processor.DeliverTask id=" +
                                                          id.ToStringRepresentation() + " failed",
                                                          ex.ToString(), DateTime.Now, LogEventLevel.Error);
                }
            }
        }

        /// <summary>
        /// Positions matter: _OnAfterPointsFinished reads props[0] to props[5] by index, so
        /// reordering this array requires changing those reads.
        /// </summary>
        private static readonly TPropertyTag[] _POINTS_TAGS = new TPropertyTag[] {
                                                            /* 0 */ RoutePoint.Attributes.Author.Tag,
                                                            /* 1 */ RoutePoint.Attributes.Executor.Tag,
                                                            /* 2 */ PropertyTags.DisplayName,
                                                            /* 3 */ RoutePoint.Attributes.Executors.Tag,
                                                            /* 4 */ EdmsPropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
                                                            /* 5 */ EdmsPropertyTags.CA_Task.OriginalExecutor
                                                                   };

        /// <summary>
        /// Read by position in _OnAfterPointsStarted as props[0] Active, props[1] StartDate and
        /// props[2] FinishDate.
        /// </summary>
        private static readonly TPropertyTag[] _POINTS_TAGS_AFTER_POINTS_STARTED = new TPropertyTag[] {
            RoutePoint.Attributes.Active.Tag,
            RoutePoint.Attributes.StartDate.Tag,
            RoutePoint.Attributes.FinishDate.Tag,
        };

        /// <summary>
        /// Задача переносится в папку "Исполненные документы" (окончательное выполнение)
        /// </summary>
        protected override void _OnAfterPointsFinished(IRouteContext evContext, params OID[] pointsOIDs)
        {
            // Выбираем относящиеся к задачам для исходящего маршрута и задачам для входящего маршрута точки после
            // окончания выполнения
            // оставшиеся точки выполняют обычные действия после окончания выполнения точки, принятые в системе маршрутизации

            OID[] taskPointsOIDs;
            RoutePointInfo[] taskRoutePoints;
            // Same category filter as on start; other points are left to the routing system's
            // usual handling.
            taskPointsOIDs = RoutePointsByCategory.FilterByCategory(evContext,
                                                                    EDMS_Routes_BasePoint.CategoryId,
                                                                    pointsOIDs,
                                                                    out taskRoutePoints);

            if (taskPointsOIDs == null || taskPointsOIDs.Length == 0)
            {
                return;
            }

            // Получаем стандартные свойства для каждой из точек
            IObjectDataManager datamgr = _Session.ObjectDataManager;
            // One batched read of _POINTS_TAGS; row i belongs to taskPointsOIDs[i].
            ObjectProperty[][] objectsProperties = datamgr.GetProperties(taskPointsOIDs, _POINTS_TAGS);

            for (int i = 0; i < taskPointsOIDs.Length; i++)
            {
                OID id = taskPointsOIDs[i];

                try
                {
                    ObjectProperty[] props = objectsProperties[i];
					
					// A null row means a deleted point, which is skipped without logging.
					if(props == null)
					{
						continue;
					}

                    // These defaults remain when a property is absent, so MoveToFinished can
                    // receive Unspecified ids and a null executor list.
                    OID authorID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    OID executorID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    string displayName = String.Empty;
                    OID[] executiveExecutors = null;
                    OID documentTypeTask = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    OID originalExecutor = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                        // Each value is taken only when its position came back under the expected
                        // tag.
                        if (props[2].PropertyTag.IsEquals(PropertyTags.DisplayName))
                        {
                            displayName = props[2].Value.GetstrVal();
                        }

                        if (props[0].PropertyTag.IsEquals(RoutePoint.Attributes.Author.Tag))
                        {
                            authorID = props[0].Value.GetoidVal();
                        }

                        if (props[1].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))
                        {
                            executorID = props[1].Value.GetoidVal();
                        }

                        if (props[3].PropertyTag.IsEquals(RoutePoint.Attributes.Executors.Tag))
                        {
                            executiveExecutors = props[3].Value.GetMVoidVal();
                        }

                        if (props[4].PropertyTag.IsEquals(EdmsPropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE))
                        {
                            documentTypeTask = props[4].Value.GetoidVal();
                        }

                        if (props[5].PropertyTag.IsEquals(EdmsPropertyTags.CA_Task.OriginalExecutor))
                        {
                            originalExecutor = props[5].Value.GetoidVal();
                        }
                    

                    TraceSources.Main.Instance.TraceInformation(
                        "Tasks.Processor.MoveToFinished point={0} ({1}), author={2} executor={3}",
                        Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(id), displayName,
                        authorID.ToStringRepresentation(), executorID.ToStringRepresentation());

                                    // The move to finished receives every value read above,
                                    // whether found or left at its default.
                                    _TaskMoveToFinished.MoveToFinished(id, documentTypeTask, authorID, executorID, originalExecutor, executiveExecutors);

                    // Runs only if MoveToFinished returned; the jagged tag array holds one tag
                    // list for the single point passed.
                    datamgr.DeleteProperties(new[] { id }, _BACK_COLOR_TAGS_DEL);
                }
                catch (Exception ex)
                {
                    // Failures here go to the trace only, not to the monitoring log used for
                    // delivery failures.
                    TraceSources.Main.Instance.TraceError(
                        "Tasks.Processor.MoveToFinished  point={0} failed:{1}",
                        Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(id), ex);
                }
            } // foreach pointId
        }

        /// <summary>
        /// Список тэгов задачи
        /// </summary>
        private static readonly TPropertyTag[][] _BACK_COLOR_TAGS_DEL = new TPropertyTag[][]
                                                                        {
                                                                            /* 0 */
                                                                            new TPropertyTag[]
                                                                                {
                                                                                    PropertyTags.BackColorStyle
                                                                                }
                                                                        };
    }
}
