/*
 * Declares route management contracts in four layers. IRouteManager creates, starts, stops,
 * queries and edits routes and their points on documents. IRouteManager2 adds subscribing and
 * unsubscribing IRouteManagerEventsNotificatable listeners. IRouteManager3 adds linking routes,
 * making templates from existing routes and removing points. IRouteManager4 adds an access check.
 * Each layer inherits the previous ones, so a holder of IRouteManager4 can call every member.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    public interface IRouteManager : IDisposable
    {
        void CreateRoute(OID documentOID, Route route);

        void CreateRoutes(OID[] documentsOIDs, Route[] routes);

        void CreateRoutes(OID[] documentsOIDs, OID[] routeTemplatesOIDs);

        OID CreateRoute(OID documentOID, OID routeTemplateOID, bool startRoute);

        OID[] CreateRoutes(OID[] documentsOIDs, OID[] routeTemplatesOIDs, bool[] startRoutes);

        OID[][] CreateRoutes(OID[] documentsOIDs, OID[][] routeTemplatesOIDs, bool startRoutes);

        void RemoveRouteFormDocument(OID documentOID, OID routeOID);

        /// <summary>
        /// With params, StartRoutes() called with no arguments passes an empty array rather than
        /// null.
        /// </summary>
        void StartRoutes(params OID[] routesOIDs);

        Route[] GetRoutesStructure(params OID[] routeOIDs);

        /// <summary>
        /// RouteFields and RoutePointFields are flag masks, so fields combine with |, e.g.
        /// RouteFields.OID | RouteFields.Points = 1 | 16 = 17.
        /// </summary>
        Route[][] GetDocumentsRoutes(OID[] documentOIDs, RouteFields routeFields, RoutePointFields routePointFields, RouteFilter routeFilter);

        Route[] GetDocumentRoutes(OID documentOID, RouteFields routeFields, RoutePointFields routePointFields, RouteFilter routeFilter);

        OID[] GetNextRoutePoints(OID routeOID, OID fromPointOID, RouteFilter routeFilter);

        OID[] GetPreviousRoutePoints(OID routeOID, OID fromPointOID, RouteFilter routeFilter);

        void SetPointFinished(OID routeOID, params OID[] pointOIDs);

        void StopRoutes(params OID[] routeOIDs);

        void AddRoutesPointsToExistingRoutes(OID routeOID, OID[] previousPointsOIDs, OID[] nextPointsOIDs, OID pointOID);

        void DeletePoints(OID routeOID, params OID[] pointsOIDs);

        OID[] CreatePointsCopiesToExecutors(OID routeOID, OID pointOID, params OID[] executorsOIDs);

        void ValidateRoute(OID routeOID, OID documentOID);

        void ValidatePoints(OID routeOID, OID documentOID, params OID[] routePointOIDs);

        Route[] GetRoutesInfo(OID[] routeOIDs, RouteFields routeFields, RoutePointFields routePointFields, RouteFilter routeFilter);

        void ArrangerRoute(PointNode[] routeStructure);

        PointNode[] GetArrangerRouteStructure(OID routeOID, bool fullStructure);

        bool CanSendForRegistartion(OID documentOID);
    }

    public interface IRouteManager2 : IRouteManager, IDisposable
    {
        /// <summary>
        /// evTypesToReceive takes a RouteManagerEventType mask, e.g. OnAfterRouteCreated |
        /// OnAfterRouteFinished = 1 | 4 = 5.
        /// </summary>
        void Advise(IRouteManagerEventsNotificatable notificatable, RouteManagerEventType evTypesToReceive);
        /// <summary>
        /// Takes only the listener, with no event mask.
        /// </summary>
        void Unadvise(IRouteManagerEventsNotificatable notificatable);
    }

    /// <summary>
    /// IRouteManager2 and IRouteManager are already inherited through the first base, so listing
    /// them again changes nothing in C#.
    /// </summary>
    public interface IRouteManager3 : IRouteManager2, IRouteManager, IDisposable
    {
        void AddRoutesToExistingRoutes(OID[] previousRoutesOIDs, OID[] nextRoutesOIDs, params OID[] routeOIDs);

        OID CreateTemplateFromExistingRoute(OID parentObjectOID, TPropertyTag conatinerTag, OID existingRouteOID);

        void RemovePoints(params OID[] pointsOIDs);

        OID GetUserRouteTemplatesFolder();
    }

    public interface IRouteManager4 : IRouteManager3, IRouteManager2, IRouteManager, IDisposable
    {
        OID[] CheckAccessRights(OID document, OID[] users);
    }
}
