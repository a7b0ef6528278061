/*
 * Decides whose work a document's execution status should show and writes it through
 * IStatusSetter, with the text built by IStatusDescription. RecalculateStatusFromPoint uses the
 * given point directly. Both RecalculateStatus overloads funnel into _RecalculateStatus: one with
 * a route manager from the factory that it disposes, the other with the managers of an existing
 * route context. _RecalculateStatus picks the active unfinished point that began last across the
 * document's active routes. When the document has no active routes, it clears the status with the
 * close reason of a finished route.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
    using RoutingDocuments = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;

    class StatusApplier : IStatusApplier
    {
        private IObjectDataManager _Obj;
        private IRouteManagerFactory _RouteManagerFactory;
        private IStatusDescription _StatusDescription;
        private IStatusSetter _StatusSetter;
        private IRouteCloseReasonDetector _RouteCloseReasonDetector;

        /// <summary>
        /// Sort order over the document's routes table by route finish date. It is built once in
        /// the constructor and reused for every lookup of finished routes.
        /// </summary>
        private SortOrderSet _SortByCloseDate;

        public StatusApplier(
            IObjectDataManager obj,
            IStatusDescription statusDescription,
            IStatusSetter statusSetter,
            IRouteManagerFactory routeManagerFactory,
            IRouteCloseReasonDetector routeCloseReasonDetector)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _StatusDescription = statusDescription ?? throw new ArgumentNullException("statusDescription");
            _StatusSetter = statusSetter ?? throw new ArgumentNullException("statusSetter");
            _RouteManagerFactory = routeManagerFactory ?? throw new ArgumentNullException("routeManagerFactory");
            _RouteCloseReasonDetector = routeCloseReasonDetector ??
                                        throw new ArgumentNullException("routeCloseReasonDetector");

            PropertySort routeFinishSort = new PropertySort();
            routeFinishSort.SetPropertyTag(BusinessLogic.Routes.Schema.Route.Attributes.FinishDate.Tag);
            _SortByCloseDate = new SortOrderSet(
                0,
                0,
                new SortOrder[] { new SortOrder(routeFinishSort, 1) });
        }

        public void RecalculateStatusFromPoint(RoutePoint point)
        {
            // A point without an executor leaves the current status untouched, because SetStatus
            // rejects an empty executor.
            if (point.ExecutorOID.IsEmptyOrUnspecified())
                return;
            string newStatus = _StatusDescription.GetDescription(point.CategoryOID, point.ExecutorOID);
            _StatusSetter.SetStatus(point.LinkedDocument, newStatus, point.ExecutorOID);
        }

        public void RecalculateStatus(OID documentID)
        {
            // The manager from the factory is owned and disposed here, while the context overload
            // borrows the context's manager and does not dispose it.
            using (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager manager =
                _RouteManagerFactory.GetManager())
            {
                _RecalculateStatus(documentID, _Obj, manager);
            }
        }

        public void RecalculateStatus(IRouteContext routeContext)
        {
            // Both the context and its route are required, because the document is taken from the
            // route's LinkedDocument.
            if (routeContext == null)
                throw new ArgumentNullException("routeContext");
            if (routeContext.Route == null)
                throw new System.ArgumentException("routeContext.Route == null", "routeContext");
            IObjectDataManager manager = routeContext.Session.ObjectDataManager;
            OID documentID = routeContext.Route.LinkedDocument;
            IRouteManager routeManager = routeContext.Manager;
            _RecalculateStatus(documentID, manager, routeManager);
        }

        private void _RecalculateStatus(OID documentID, IObjectDataManager obj, IRouteManager routeManager)
        {
            if (documentID.IsEmptyOrUnspecified())
                throw new ArgumentException("documentID.IsEmptyOrUnspecified", "documentID");

            if (obj == null)
                throw new ArgumentNullException("obj");
            if (routeManager == null)
                throw new ArgumentNullException("routeManager");

            BusinessLogic.Routes.Route[] attachedRoutesInfo = routeManager.GetDocumentRoutes(
                documentID, BusinessLogic.Routes.RouteFields.All, BusinessLogic.Routes.RoutePointFields.All,
                BusinessLogic.Routes.RouteFilter.ActiveRoutes);
            // With no active routes the status is cleared. If the document's routes table has
            // entries, the first one in finish-date order decides the close reason. If it has
            // none, closeReason stays null and ClearStatus removes both the executor and the
            // status.
            if (attachedRoutesInfo == null || attachedRoutesInfo.Length == 0)
            {
                //Похоже нет прикрепленных маршрутов, попробуем найти исполненные
                string closeReason = null;
                // All rows of the routes table are fetched with no restriction, and only the first
                // one after sorting is used.
                OID[] doneRoutes = obj.GetChildren(
                    documentID, BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag,
                    default(TableRestriction), _SortByCloseDate);
                if (doneRoutes != null && doneRoutes.Length > 0)
                {
                    OID firstDoneRoutes = doneRoutes[0];
                    BusinessLogic.Routes.Route[] firstDoneRouteInfo = routeManager.GetRoutesInfo(
                        new OID[] { firstDoneRoutes }, BusinessLogic.Routes.RouteFields.All,
                        BusinessLogic.Routes.RoutePointFields.All, RouteFilter.None);
                    // If that route's info cannot be loaded, the generic finished text is used
                    // instead of asking the close-reason detector.
                    if (firstDoneRouteInfo == null || firstDoneRouteInfo.Length == 0 || firstDoneRouteInfo[0] == null)
                        closeReason = Resource.StatusFinished;
                    else
                        closeReason = _RouteCloseReasonDetector.GetRouteCloseReason(firstDoneRouteInfo[0]);
                }
                _StatusSetter.ClearStatus(documentID, closeReason);
                return;
            }
            BusinessLogic.Routes.RoutePoint resultPoint = null;
            // Selection rule: null, inactive and finished points (FinishDate not MinValue) are
            // skipped, and the point with the latest BeginDate is kept, with the first one found
            // winning a tie. For example, open points begun at 09:00 and 11:00 on two routes yield
            // the 11:00 point.
            for (int i = 0; i < attachedRoutesInfo.Length; i++)
            {
                BusinessLogic.Routes.RoutePoint[] points = attachedRoutesInfo[i].Points;
                if (points == null)
                    continue;
                for (int j = 0; j < points.Length; j++)
                {
                    BusinessLogic.Routes.RoutePoint curPoint = points[j];
                    if (curPoint == null)
                        continue;
                    if (!curPoint.Active)
                        continue;
                    if (curPoint.FinishDate != DateTime.MinValue)
                        continue;
                    if (resultPoint == null)
                    {
                        resultPoint = curPoint;
                        continue;
                    }
                    if (resultPoint.BeginDate < curPoint.BeginDate)
                    {
                        resultPoint = curPoint;
                        continue;
                    }
                }
            }
            // If active routes exist but none has an open point, an error is traced and the status
            // is cleared with the finished text.
            if (resultPoint == null)
            {
                string message = string.Format(
                    "StatusApplier._RecalculateStatus (resultPoint == null unexpected) documentID={0}", documentID.ToStringRepresentation());
                Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources.Main.Instance.TraceError(message);
                _StatusSetter.ClearStatus(documentID, Resource.StatusFinished);
                return;
            }
            OID executorOID = resultPoint.ExecutorOID;
            // An open point with no executor leaves the existing status in place.
            if (executorOID.IsEmptyOrUnspecified())
                return;
            string newStatus = _StatusDescription.GetDescription(resultPoint.CategoryOID, executorOID);
            _StatusSetter.SetStatus(documentID, newStatus, executorOID);
        }
    }
}
