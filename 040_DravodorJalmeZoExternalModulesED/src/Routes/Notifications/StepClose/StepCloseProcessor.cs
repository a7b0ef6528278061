/*
 * Sends one notification per step once every point in the step is finished. For each finished
 * point it looks up the whole step, skips steps already handled in this call, and checks the
 * points' StepClosedNotification flags and finish dates. Each distinct author of a started point
 * in the step is notified with a stage result text, followed by the names of the executors of the
 * started points. Points of notified steps get PointClosedNotification reset to false in a single
 * update at the end. Nothing runs once the route has a finish date, or while its linked document
 * is being deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.StepClose
{
    internal class StepCloseProcessor : IStepCloseProcessor
    {
        public StepCloseProcessor(
            ISession adminSession,
            INotificationCreator notificationCreator
        )
        {
            _Session = adminSession;

            if (notificationCreator == null)
                throw new ArgumentNullException("notificationCreator");

            _NotificationCreator = notificationCreator;
        }

        /// <summary>
        /// Создаёт уведомление
        /// </summary>
        private INotificationCreator _NotificationCreator;

        /// <summary>
        /// Сессия учётной записи администратора
        /// </summary>
        private ISession _Session;

        #region IStepCloseProcessor Members

        public void ProcessOnAfterPointsFinished(
            IRouteContext evContext, params OID[] pointsOIDs)
        {
            if (evContext == null)
                return;

            Route route = evContext.Route;
            if (route == null)
                return;

            // A set route finish date means the route is closed, so step notifications stop.
            if (route.FinishDate != DateTime.MinValue)
            {
                // маршрут закрыт
                return;
            }

            if (evContext.QueryContext == RouteQueryContext.DeletingLinkedDocument)
            {
                // документ уничтожается, уведомлять больше никого не надо
                return;
            }

            TraceSources.Main.Instance.TraceInformation("_OnAfterPointsFinished - analyse step notifications");

            IObjectDataManager objectDataManager = evContext.Session.ObjectDataManager;

            OID linkedDocument = evContext.Route.LinkedDocument;

            // Used as a set of steps already handled in this call. StepDescriptor equality
            // compares the steps' point arrays, so two finished points of the same step process
            // that step once.
            Dictionary<StepDescriptor, object> stepsDone = new Dictionary<StepDescriptor, object>();
            List<OID> pointsWithNotificationNotSend = new List<OID>();

            for (int i = 0; i < pointsOIDs.Length; i++)
            {
                // Returns every point of the step that contains the finished point. These OIDs
                // drive both the RoutePoint lookup and the property fetch, whose results are read
                // in parallel by index j.
                OID[] pointsOIDsStep = evContext.Route.GetStepPoints(pointsOIDs[i]);

                StepDescriptor stepDescriptor = new StepDescriptor(pointsOIDsStep);
                if (!(stepsDone.ContainsKey(stepDescriptor)))
                {
                    stepsDone[stepDescriptor] = null;

                    RoutePoint[] notificationDescriptiors = evContext.Route.GetRoutePointsFromOIDs(pointsOIDsStep);

                    bool needCreateNotification = false;

                    Dictionary<OID, OID[]> authorsExecutors = new Dictionary<OID, OID[]>(Converters.OID.EqualityComparer.Instance);
                    OIDSet errors = new OIDSet();

                    ObjectProperty[][] pointsValues = objectDataManager.GetProperties(
                        pointsOIDsStep, new TPropertyTag[] {
                            EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.StepClosedNotification
                        });

                    // needCreateNotification ends up as the StepClosedNotification value of the
                    // last point with a readable flag, and the first unfinished point forces it to
                    // false. Points with no property row are skipped entirely, including the
                    // finish-date check.
                    for (int j = 0; j < notificationDescriptiors.Length; j++)
                    {
                        RoutePoint desc = notificationDescriptiors[j];

                        ObjectProperty[] pointValues = pointsValues[j];
                        if (pointValues != null)
                        {
                            if (pointValues[0].PropertyTag.IsEquals(
                                EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.StepClosedNotification))
                            {
                                needCreateNotification = pointValues[0].Value.GetbVal();
                            }

                            if (desc.FinishDate == DateTime.MinValue)
                            {
                                // есть незаконченные точки
                                needCreateNotification = false;
                                // Stops the scan; authors collected so far are ignored because
                                // needCreateNotification is now false.
                                break;
                            }

                            // Only started points contribute. Each one's author maps to the step's
                            // full point array, so several points with the same author yield one
                            // entry, and each one's executor is added to errors.
                            if (desc.BeginDate != DateTime.MinValue)
                            {
                                authorsExecutors[desc.AuthorOID] = pointsOIDsStep;
                                errors.Add(desc.ExecutorOID);
                            }
                        }
                    }

                    if (needCreateNotification)
                    {
                        // The stage text is chosen from point categories. An empty result means no
                        // known category matched, and the generic text is used.
                        string contents = _GetStageResultDescription(notificationDescriptiors);
                        if (string.IsNullOrEmpty(contents))
                        {
                            contents = Resources.StageGenericFinished;
                        }

                        string executors = string.Empty;
                        if (errors.Count > 0)
                        {
                            // Executor display names are appended in parentheses, for example "
                            // (Name1, Name2)" for two started executors. With none, nothing is
                            // appended.
                            string[] executorsNames = objectDataManager.GetObjectDisplayNames(errors.ToArray());
                            executors = " (" + string.Join(", ", executorsNames) + ")";
                        }

                        contents += executors;

                        // Each author is notified once, as both author and executor, using the
                        // route of the first point in the step. The step's points are collected
                        // for flag reset once per author, so the same OIDs may be added more than
                        // once.
                        foreach (var kvp in authorsExecutors)
                        {
                            _NotificationCreator.CreateNotification(
                                notificationDescriptiors[0].Route.OID,
                                linkedDocument,
                                kvp.Key,
                                kvp.Key,
                                contents,
                                default(ObjectProperty),
                                default(ObjectProperty));

                            pointsWithNotificationNotSend.AddRange(kvp.Value);
                        }
                    }
                }
            }

            // Only PointClosedNotification is reset here; StepClosedNotification is left as it is.
            if (pointsWithNotificationNotSend.Count > 0)
            {
                OID[] pointsArr = pointsWithNotificationNotSend.ToArray();
                ObjectProperty closedNotification = Converters.Properties.ObjectPropertyBuilder.Create(
                    false,
                    EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification);
                objectDataManager.SetProperties(pointsArr, new ObjectProperty[] { closedNotification });
                string pointsOIDStrs = string.Join(";", Converters.OID.ToStrings(pointsArr));

                TraceSources.Main.Instance.TraceInformation(
                    "_OnAfterPointsFinished - analyse step notifications: set (PointClosedNotification = false) to points: " + pointsOIDStrs);
            }
        }

        /// <summary>
        /// Scans points in order and returns the text for the first point whose category exactly
        /// equals the approval, signature, registration or task category; inherited categories do
        /// not match. Null, empty or unmatched input gives an empty string.
        /// </summary>
        private string _GetStageResultDescription(RoutePoint[] points)
        {
            string res = string.Empty;

            if (points == null || points.Length == 0)
            {
                return res;
            }

            for (int i = 0; i < points.Length; i++)
			{
                if (Converters.OID.Equals(points[i].CategoryOID, EDMS.Schema.Approval.EDMS_Approval.Category.OID))
                {
                    res = Resources.StageApprovalFinished;
                    break;
                }
                else if (Converters.OID.Equals(points[i].CategoryOID, EDMS.Schema.Approval.Signature.Category.OID))
                {
                    res = Resources.StageSignatureFinished;
                    break;
                }
                else if (Converters.OID.Equals(points[i].CategoryOID, EDMS.Schema.Approval.Registration.Category.OID))
                {
                    res = Resources.StageRegistrationFinished;
                    break;
                }
                else if (Converters.OID.Equals(points[i].CategoryOID, EDMS.Schema.CA_Task.CategoryId))
                {
                    res = Resources.StageTaskFinished;
                    break;
                }
			}

            return res;
        }

        #endregion
    }
}
