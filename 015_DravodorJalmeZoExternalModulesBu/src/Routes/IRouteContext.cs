/*
 * Read-only context handed to route event callbacks: an OID, a Route, a session, an IRouteManager
 * and a RouteQueryContext.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    public interface IRouteContext
    {
        OID OID { get; }
        Route Route { get; }
        Dravodor.JalmeZo.ApplicationServer.ISession Session { get; }
        IRouteManager Manager { get; }
        RouteQueryContext QueryContext { get; }
    }
}
