/*
 * Builds the text that explains why a route was closed. GetRouteCloseReason reads the route's
 * cancelled flag and then, in one batch, the coordination result and executor of every point. The
 * first point whose result equals the not-agreed value yields a message naming that point's
 * executor. If no point disagreed, the reason is the cancelled text when the flag is set and the
 * finished text otherwise.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
    class RouteCloseReasonDetector : IRouteCloseReasonDetector
    {
        IObjectDataManager _Obj;

        public RouteCloseReasonDetector(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        public string GetRouteCloseReason(Route route)
        {
            if (route == null)
                throw new ArgumentNullException("route");

            ObjectProperty[] cancelledProperty =
                _Obj.GetProperties(route.OID, BusinessLogic.Routes.Schema.Route.Attributes.Cancelled.Tag);
            // A null property set for the route is reported as ObjectNotExists, while a property
            // carrying another tag just leaves isCancelled false.
            if (cancelledProperty == null)
                throw new ObjectNotExists("Route not exists: " + route.OID.ToStringRepresentation());
            bool isCancelled = false;
            if (cancelledProperty[0].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.Route.Attributes.Cancelled.Tag))
            {
                isCancelled = cancelledProperty[0].Value.GetbVal();
            }
            OID[] pointsOIDs = route.PointsOIDs;
            // The result is read with the same index as pointsOIDs, so its entries must line up
            // one-to-one with the route's points, each holding the coordination result first and
            // the executor second.
            ObjectProperty[][] pointsIndicatedCoordinationsProperties = _Obj.GetProperties(
                pointsOIDs, BusinessLogic.Routes.Schema.RoutePoint.Attributes.CoordinationResult.Tag, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag);
            for (int index = 0; index < pointsOIDs.Length; index++)
            {
                ObjectProperty[] indicatedCoordinationsProperties = pointsIndicatedCoordinationsProperties[index];
                if (indicatedCoordinationsProperties == null)
                    continue;
                if (!indicatedCoordinationsProperties[0].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.CoordinationResult.Tag))
                    continue;
                OID indicatedCoordination = indicatedCoordinationsProperties[0].Value.GetoidVal();
                // A disagreement wins over cancellation: the method returns here even if the route
                // is also cancelled.
                if (indicatedCoordination.IsEquals(BusinessLogic.Coordination.Schema.Result.NotAgreeOID))
                {
                    string coordinatedUserString = string.Empty;
                    // When the executor tag does not match, the message is formatted with an empty
                    // user name.
                    if (indicatedCoordinationsProperties[1].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag))
                    {
                        OID coordinatedUserId = indicatedCoordinationsProperties[1].Value.GetoidVal();
                        coordinatedUserString = _Obj.GetObjectDisplayName(coordinatedUserId);
                    }
                    return string.Format(Resource.NotAgreeByUserCloseReason, coordinatedUserString);
                }
            }
            if (isCancelled)
                return Resource.Cancelled;
            return Resource.StatusFinished;
        }
    }
}
