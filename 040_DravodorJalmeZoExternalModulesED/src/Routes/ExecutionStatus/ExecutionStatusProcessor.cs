/*
 * Reacts to route manager events (points started, points finished and route finished) by updating
 * the execution status of the route's linked document through IStatusApplier. Each handler first
 * checks that the document's category is or inherits from the execution status category and that
 * the workflow execution status feature is licensed, and returns otherwise. For started points the
 * status is set from the last started point, or the whole document is recalculated if that point
 * already has a finish date. For finished points the status passes to an open point of the same
 * step, and a finished route triggers a full recalculation.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using OID = DS.OID;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
    class ExecutionStatusProcessor : BaseRouteEventsReciever
    {
        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager _CategoriesManager;
        private IObjectDataManager _Obj;
        private IStatusApplier _StatusApplier;

        override protected bool _ThrowExceptionsUp => false;

        /// <summary>
        /// The three event kinds handled below are subscribed by combining their flags in the base
        /// constructor call.
        /// </summary>
        public ExecutionStatusProcessor(ISession session, IStatusApplier statusApplier)
            :
                base(
                    session,
                    RouteManagerEventType.OnAfterPointsStarted | RouteManagerEventType.OnAfterPointsFinished |
                    RouteManagerEventType.OnAfterRouteFinished,
                    "ExecutionStatusProcessor", TraceSources.Main.Instance)
        {
            _Obj = session.ObjectDataManager;
            _CategoriesManager = _Obj.CategoriesManager;
            _StatusApplier = statusApplier ?? throw new ArgumentNullException("statusApplier");
        }

        /// <summary>
        /// Reads only the document's category OID. A null result or a first property with another
        /// tag counts as no inheritance, so the handlers ignore documents outside the execution
        /// status category.
        /// </summary>
        private bool _DocumentHasStatusInheritance(OID documentID)
        {
            ObjectProperty[] docProps = _Obj.GetProperties(documentID, PropertyTags.ObjectCategoryOID);
            if (docProps == null)
                return false;
            if (!docProps[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                return false;
            OID curCategory = docProps[0].Value.GetoidVal();
            if (!_CategoriesManager.IsOrInheritedFrom(curCategory, Schema.ExecutionStatus.Category.ID))
                return false;
            return true;
        }

        override protected void _OnAfterPointsStarted(
            IRouteContext evContext,
            params OID[] pointsOIDs)
        {
            OID documentID = evContext.Route.LinkedDocument;
            if (!_DocumentHasStatusInheritance(documentID))
                return;
            if (!WorkflowExecutionStatus.WorkFlowExecutionStatusLicensed(
                evContext.Session.LicensingManager))
                return;
            // Only the last element of the resolved points decides the status.
            BusinessLogic.Routes.RoutePoint[] pointInfos = evContext.Route.GetRoutePointsFromOIDs(pointsOIDs);
            BusinessLogic.Routes.RoutePoint point = pointInfos[pointInfos.Length - 1];
            ObjectProperty[] finishDates = evContext.Session.ObjectDataManager.GetProperties(
                                                point.OID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag);
            // A started point that already carries a finish date is not used as the current point,
            // so the document status is rebuilt from all its active routes. Otherwise the status
            // names this point's executor.
            if (finishDates != null && finishDates[0].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag))
            {
                _StatusApplier.RecalculateStatus(evContext);
            }
            else
            {
                _StatusApplier.RecalculateStatusFromPoint(point);
            }
        }

        override protected void _OnAfterPointsFinished(
            IRouteContext evContext,
            params OID[] pointsOIDs)
        {
            BusinessLogic.Routes.Route routeInfo = evContext.Route;
            OID documentID = routeInfo.LinkedDocument;
            if (!_DocumentHasStatusInheritance(documentID))
                return;
            if (!WorkflowExecutionStatus.WorkFlowExecutionStatusLicensed(
                evContext.Session.LicensingManager))
                return;
            // For each finished point, the other points of its step are searched for one that is
            // active and has no finish date (FinishDate equal to DateTime.MinValue), and the
            // status is taken from that point. When no such point exists, this handler leaves the
            // document status as it was.
            RoutePoint[] finishedPoints = routeInfo.GetRoutePointsFromOIDs(pointsOIDs);
            foreach (RoutePoint finishedPoint in finishedPoints)
            {
                OID[] stepPoints = routeInfo.GetStepPoints(finishedPoint.OID);
                if (stepPoints == null || stepPoints.Length == 0)
                    continue;
                // A step made up only of the finished point itself has no other point to take over
                // the status.
                if (stepPoints.Length == 1 && stepPoints[0].IsEquals(finishedPoint.OID))
                    continue;
                RoutePoint[] stepPointInfos = routeInfo.GetRoutePointsFromOIDs(stepPoints);
                foreach (RoutePoint stepPoint in stepPointInfos)
                {
                    if (stepPoint.OID.IsEquals(finishedPoint.OID))
                        continue;
                    if (!stepPoint.Active || stepPoint.FinishDate != DateTime.MinValue)
                        continue;
                    _StatusApplier.RecalculateStatusFromPoint(stepPoint);
                    // Stops at the first open point, so when a step has several open points the
                    // status follows the first one in the order GetRoutePointsFromOIDs returned.
                    break;
                }
            }
        }

        override protected void _OnAfterRouteFinished(IRouteContext evContext)
        {
            OID documentID = evContext.Route.LinkedDocument;
            if (!_DocumentHasStatusInheritance(documentID))
                return;
            if (!WorkflowExecutionStatus.WorkFlowExecutionStatusLicensed(
                evContext.Session.LicensingManager))
                return;
            // The recalculation either moves the status to an open point of another active route
            // or clears it with the close reason of a finished route.
            _StatusApplier.RecalculateStatus(evContext);
        }
    }
}
