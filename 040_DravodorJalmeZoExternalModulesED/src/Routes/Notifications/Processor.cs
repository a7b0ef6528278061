/*
 * Handles route lifecycle events for two event types. When a whole route finishes, it notifies the
 * route author. When points finish, it notifies the point authors and then hands the same points
 * to the step-close processor. Point notifications depend on a per-point PointClosedNotification
 * flag, which is reset to false once handled so the same point is not notified again. Each point
 * handler runs in its own try/catch, so an exception is traced and the next handler still runs.
 * Property values are fetched in bulk and read back by fixed positions.
 */
using System;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;
using BLRoutes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.StepClose;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications
{
    using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

    /// <summary>
    /// Класс используется для обработки событий жизненного цикла маршрута. Умеет создавать уведомления об окончании работы с маршрутом
    /// </summary>
    internal class Processor : BaseRouteEventsReciever          
    {
        /// <summary>
        /// Order matters: _ProcessNotificationOnPoints reads the returned values by index 0 to 4 in
        /// exactly this order.
        /// </summary>
        private static DS.TPropertyTag[] _POINT_TAGS = new TPropertyTag[] 
        {
            Schema.PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification,
            Schema.PropertyTags.EDMS_Routes_BasePoint.NotificationContents,
            Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT,
            Schema.PropertyTags.EDMS_Routes_VisePoint.CoordinationResult,
            Schema.PropertyTags.EDMS_Routes_BasePoint.NotificationMode
        };

        /// <summary>
        /// Built once and reused, through the array below, as the property set for every
        /// SetProperties call that clears the point flag.
        /// </summary>
        private static ObjectProperty _PROP_CLOSE_NOTIF_FALSE =
            Converters.Properties.ObjectPropertyBuilder.Create(false,
                EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification);
        private static ObjectProperty[] _PROP_ARR_CLOSE_NOTIF_FALSE =
            new ObjectProperty[] { _PROP_CLOSE_NOTIF_FALSE };



        /// <summary>
        /// The base class is told to deliver only OnAfterPointsFinished and OnAfterRouteFinished
        /// events, combined as flags, under the given trace name and source. Both collaborators are
        /// required and checked for null.
        /// </summary>
        public Processor(
            ISession adminSession,
            INotificationCreator notificationCreator,
            IStepCloseProcessor stepCloseProcessor
        )
            : base(adminSession,
                BLRoutes.RouteManagerEventType.OnAfterPointsFinished |
                BLRoutes.RouteManagerEventType.OnAfterRouteFinished,
                "Notifications.Processor",
                TraceSources.Main.Instance
            )
        {
            _Session = adminSession;

            if (notificationCreator == null)
                throw new ArgumentNullException("notificationCreator");

            _NotificationCreator = notificationCreator;

            if (stepCloseProcessor == null)
                throw new ArgumentNullException("stepCloseProcessor");

            _StepCloseProcessor = stepCloseProcessor;
        }


        /// <summary>
        /// Создаёт уведомление
        /// </summary>
        private INotificationCreator _NotificationCreator;

        /// <summary>
        /// Обработчик закрытия шагов
        /// </summary>
        private IStepCloseProcessor _StepCloseProcessor;


        protected override void _OnAfterRouteFinished(
            BLRoutes.IRouteContext evContext)
        {
            OID routeOID = evContext.OID;
            _TraceInfo("_OnAfterRouteFinished: routeID={0}", routeOID.ToStringRepresentation());

            // Four route properties are requested. The checks below read them by position, so this
            // tag order must match the indices used there.
            ObjectProperty[] values = _Session.ObjectDataManager.GetProperties(
                routeOID,
                new TPropertyTag[] 
                {
                    EDMS.Schema.Routes.BaseRoute.Attributes.RouteClosedNotification.Tag,
                    BLRoutes.Schema.Route.Attributes.Author.Tag,
                    BLRoutes.Schema.Route.Attributes.LinkedDocument.Tag,
                    EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.NotificationContents
                });

            // Any unexpected result shape ends processing without a notification.
            if (values == null || values.Length != 4)
            {
                return;
            }

            // The route-level flag must be a boolean set to true. A missing or differently typed
            // value counts as off.
            if (values[0].Value.Discriminator != DS.ptBoolean.ConstVal ||
                values[0].Value.GetbVal() != true)
            {
                return;
            }

            // The author (index 1) and the linked document (index 2) must both be OID values,
            // otherwise nothing is sent.
            if (values[1].Value.Discriminator != DS.ptOID.ConstVal)
            {
                return;
            }

            if (values[2].Value.Discriminator != DS.ptOID.ConstVal)
            {
                return;
            }

            // Falls back to the RouteFinished resource text unless the fourth value came back
            // tagged as NotificationContents.
            string textNotification = Resources.RouteFinished;
            if (Converters.PropertyTag.Equals(values[3].PropertyTag, EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.NotificationContents))
            {
                textNotification = values[3].Value.GetstrVal();
            }

            // The route author is both author and executor, so the notification goes to the
            // author. The linked document travels in the pointOID parameter and ends up as the
            // task's linked document.
            _NotificationCreator.CreateNotification(
                routeOID,
                values[2].Value.GetoidVal(),
                values[1].Value.GetoidVal(),
                values[1].Value.GetoidVal(),
                textNotification,
                default(ObjectProperty),
                default(ObjectProperty)
                );
        }

        /// <summary>
        /// Point notifications run before step-close processing. The step-close processor also
        /// clears PointClosedNotification, so this order lets the per-point notifications for these
        /// points go out first.
        /// </summary>
        protected override void _OnAfterPointsFinished(
            BLRoutes.IRouteContext evContext, params OID[] pointsOIDs)
        {
            _ProcessNotificationOnPoints(evContext, pointsOIDs);
            _ProcessStepClose(evContext, pointsOIDs);
        }

        private void _ProcessNotificationOnPoints(
            BLRoutes.IRouteContext evContext, params OID[] pointsOIDs)
        {
            try
            {
                if (evContext == null)
                    return;

                BLRoutes.Route route = evContext.Route;
                if (route == null)
                    return;

                ISession adminSession = evContext.Session;
                // The acting user of the event session is treated as the one who finished the
                // points, and below it decides whether a point is notified at all.
                OID actAsUserOID = adminSession.AccessControlManager.RoleManager.ActAsUserOID;

                OID linkedDocument = route.LinkedDocument;
                // Loaded lazily, only when at least one point has its flag set, and then once for
                // all pointsOIDs.
                BLRoutes.RoutePoint[] routePointsCache = null;
                IObjectDataManager objectDataManager = adminSession.ObjectDataManager;

                // Rows are aligned with pointsOIDs by index. A null row means there are no values
                // for that point, and the point is skipped.
                ObjectProperty[][] pointsValues = objectDataManager.GetProperties(pointsOIDs, _POINT_TAGS);
                List<OID> pointsWithNotificationNotSend = new List<OID>();
                for (int i = 0; i < pointsOIDs.Length; i++)
                {
                    ObjectProperty[] pointValues = pointsValues[i];

                    // Only points whose first value is PointClosedNotification set to true are
                    // considered.
                    if (pointValues != null &&
                        pointValues[0].PropertyTag.IsEquals(Schema.PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification) &&
                        pointValues[0].Value.GetbVal() == true)
                    {
                        // надо отправить уведомление

                        if (routePointsCache == null)
                        {
                            routePointsCache = route.GetRoutePointsFromOIDs(pointsOIDs);
                        }
                        // Indexing by i relies on GetRoutePointsFromOIDs returning points in the
                        // same order as pointsOIDs. A null entry is skipped.
                        BLRoutes.RoutePoint point = routePointsCache[i];

                        if (point != null)
                        {
                            // Points that were never started, or whose author is also the
                            // executor, are skipped and their flag is left set.
                            // mayBeNotificationSend marks that the guest account finished the
                            // point. Any acting user other than the guest or the executor makes
                            // the loop skip the point with its flag left set.
                            bool mayBeNotificationSend = false;
                            if (point.BeginDate != DateTime.MinValue && // иначе текст не соотвествует действительности "...приступил к выполнению..." :)
                                !point.AuthorOID.IsEquals(point.ExecutorOID)
                                )
                            {
                                // уведомлять следует
                                if (actAsUserOID.IsEquals(NotificationCreator.GUEST_USER_ID))
                                {
                                    // маршрут окончил внешний собеседник
                                    mayBeNotificationSend = true;
                                }
                                else if (!actAsUserOID.IsEquals(point.ExecutorOID))
                                {
                                    // автор уведомления не тот пользователь, который окончил работу с маршрутом
                                    continue;
                                }

                                // пользовательское уведомление или результат доработки
                                string notificationContents = string.Empty;
                                // The text comes from the point's own NotificationContents. When
                                // that is empty or absent, the executor report is used, and the
                                // text may still end up empty.
                                if (pointValues[1].PropertyTag.IsEquals(Schema.PropertyTags.EDMS_Routes_BasePoint.NotificationContents))
                                {
                                    notificationContents = pointValues[1].Value.GetstrVal();
                                }

                                if (string.IsNullOrEmpty(notificationContents) && 
                                    pointValues[2].PropertyTag.IsEquals(Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT))
                                {
                                    notificationContents = pointValues[2].Value.GetstrVal();
                                }

                                // The point is queued for flag reset before CreateNotification, so
                                // the flag is cleared even when the notification-mode rule then
                                // suppresses sending.
                                pointsWithNotificationNotSend.Add(pointsOIDs[i]);

                                ObjectProperty propCoordinationResult = pointValues[3];
                                ObjectProperty propNotificationMode = pointValues[4];

                                OID executor_userOID = point.ExecutorOID;
                                // When the guest finished the point, the guest becomes the
                                // notification's author instead of the point executor.
                                if (mayBeNotificationSend)
                                {
                                    executor_userOID = NotificationCreator.GUEST_USER_ID;
                                }
                                
                                // Roles are reversed relative to the point: the executor (or
                                // guest) is the notification author and the point author receives
                                // it. For example, point author A, executor B and acting user B
                                // give a notification from B to A.
                                _NotificationCreator.CreateNotification(
                                    point.Route.OID,
                                    linkedDocument,
                                    executor_userOID,
                                    point.AuthorOID,
                                    notificationContents,
                                    propNotificationMode,
                                    propCoordinationResult);
                            }
                        }
                    }
                }

                // Clearing the flags in one call after the loop keeps later events from notifying
                // these points again. An exception earlier in the try block leaves all flags
                // unchanged.
                if (pointsWithNotificationNotSend.Count > 0)
                {
                    OID[] pointsArr = pointsWithNotificationNotSend.ToArray();
                    objectDataManager.SetProperties(pointsArr, _PROP_ARR_CLOSE_NOTIF_FALSE);
                    string pointsOIDStrs = string.Join(";", Converters.OID.ToStrings(pointsArr));
                    _TraceInfo("_ProcessNotificationOnPoints - PointClosedNotification set false to points: " + pointsOIDStrs);
                }
            }
            catch (Exception exc)
            {
                // Errors are only traced, so a failure here does not stop _ProcessStepClose.
                _TraceError(string.Format("_ProcessNotificationOnPoints {0}", exc));
            }
        }

        private void _ProcessStepClose(
              BLRoutes.IRouteContext evContext, params OID[] pointsOIDs)
        {
            try
            {
                // Any exception from the step-close processor is traced and not rethrown.
                _StepCloseProcessor.ProcessOnAfterPointsFinished(evContext, pointsOIDs);
            }
            catch (Exception exc)
            {
                _TraceError(string.Format("_ProcessStepClose {0}", exc));
            }
        }
    }
}
