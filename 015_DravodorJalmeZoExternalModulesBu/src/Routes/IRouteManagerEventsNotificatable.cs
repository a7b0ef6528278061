/*
 * Declares listener callbacks for route and point events. Each callback receives an IRouteContext,
 * and the point events also receive the affected point OIDs. IRouteManagerEventsNotificatable2
 * adds template creation hooks that take TemplateCreateEventArgs. Every callback has a same-named
 * RouteManagerEventType flag, which is the mask type IRouteManager2.Advise accepts.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    public interface IRouteManagerEventsNotificatable
    {
        void OnAfterRouteCreated(IRouteContext evContext);
        void OnAfterRouteStarted(IRouteContext evContext);
        void OnAfterRouteFinished(IRouteContext evContext);
        void OnAfterPointsAdded(IRouteContext evContext, params OID[] pointsOIDs);
        void OnBeforePointsDeleted(IRouteContext evContext, params OID[] pointsOIDs);
        void OnBeforePointsStarted(IRouteContext evContext, params OID[] pointsOIDs);
        void OnBeforePointsFinished(IRouteContext evContext, params OID[] pointsOIDs);
        void OnAfterPointsStarted(IRouteContext evContext, params OID[] pointsOIDs);
        void OnAfterPointsFinished(IRouteContext evContext, params OID[] pointsOIDs);
    }

    public interface IRouteManagerEventsNotificatable2 : IRouteManagerEventsNotificatable
    {
        void OnBeforeTemplateCreate(TemplateCreateEventArgs templateCreateArgs);
        void OnAfterTemplateCreate(TemplateCreateEventArgs templateCreateArgs);
    }
}
