/*
 * RouteStarter starts a route that has already been created. The session overload fetches the
 * route manager from the "Business logic" module and passes it to the manager overload, which
 * validates the route against its linked document and then starts it.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils
{
    /// <summary>
    /// Utilities for starting a route
    /// </summary>
    public class RouteStarter
    {
		/// <summary>
		/// The route manager obtained here is disposed when the start call returns or throws.
		/// </summary>
		public static void StartRoute(ISession session, Route route)
        {
            if (session == null) throw new ArgumentNullException("session");
            using (IRouteManager rm = (IRouteManager)session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
            {
                StartRoute(rm, route);
            }
        }

        /// <summary>
        /// Runs the route (passes validation first)
        /// </summary>
        /// <param name="routeManager"></param>
        public static void StartRoute(IRouteManager routeManager, Route route)
        {
            if (routeManager == null) throw new ArgumentNullException("routeManager");
            routeManager.ValidateRoute(route.ID, route.DocumentID);
            // Only this one route ID is passed, as a one-element array.
            routeManager.StartRoutes(new DS.OID[] { route.ID });
        }
    }
}
