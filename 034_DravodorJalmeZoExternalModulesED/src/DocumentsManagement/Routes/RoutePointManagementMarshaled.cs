/*
 * Wraps an IRoutePointManagement in a DisposableMarshalByRefObject so callers across an
 * application-domain or remoting boundary use it by reference, with both calls forwarded unchanged
 * to the wrapped instance.
 */
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.TemplateLibrary;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.DocumentsManagement.Routes
{
    public class RoutePointManagementMarshaled : DisposableMarshalByRefObject, IRoutePointManagement
    {
        private IRoutePointManagement _RoutePointManagement;
        public RoutePointManagementMarshaled(IRoutePointManagement routePointManagement)
        {
            _RoutePointManagement = routePointManagement;
        }
        public bool AcceptRoutePointToExecution(DS.OID routePointOID)
        {
            return _RoutePointManagement.AcceptRoutePointToExecution(routePointOID);
        }
        public void AcceptRoutePointToExecution2(DS.OID routePointOID)
        {
            _RoutePointManagement.AcceptRoutePointToExecution2(routePointOID);
        }
    }
}
