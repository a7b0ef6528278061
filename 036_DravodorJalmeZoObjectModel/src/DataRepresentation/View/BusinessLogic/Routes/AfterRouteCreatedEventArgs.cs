/*
 * Carries event data after routes are created: the new routes' OIDs and a Started flag. The
 * parameterless constructor leaves both at their defaults.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    public class AfterRouteCreatedEventArgs : EventArgs
    {
        public AfterRouteCreatedEventArgs()
        {
        }
        
        public AfterRouteCreatedEventArgs(OID[] routeIDs, bool started)
        {
            RouteIDs = routeIDs;
            Started = started;
        }

        public OID[] RouteIDs { get; set; }

        public bool Started { get; set; }
    }
}
