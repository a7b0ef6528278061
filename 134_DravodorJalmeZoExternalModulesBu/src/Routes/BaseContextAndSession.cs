/*
 * Abstract base for route classes that holds a user session, a route context holder and a route
 * event notifier. The constructor rejects null for each of the three with ArgumentNullException,
 * so derived code can use the protected fields without checking them.
 */
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    internal abstract class BaseContextAndSession
    {
        protected ApplicationServer.ISession _UserSession;
        protected IRouteContextsHolder _RouteContextsHolder;
        protected IRouteManagerEventsNotificatable2 _EventConcentrator;

        public BaseContextAndSession(
            ApplicationServer.ISession userSession, IRouteContextsHolder contextsHolder, IRouteManagerEventsNotificatable2 eventConcentrator)
        {
            _UserSession = userSession ?? throw new ArgumentNullException("userSession");
            _RouteContextsHolder = contextsHolder ?? throw new ArgumentNullException("contextsHolder");
            _EventConcentrator = eventConcentrator ?? throw new ArgumentNullException("eventConcentrator");
        }
    }
}
