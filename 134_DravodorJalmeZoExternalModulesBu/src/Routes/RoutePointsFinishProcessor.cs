/*
 * Serializes the finishing of route points. SetPointFinished takes a lock shared by every call on
 * this instance, creates a RoutePointsFinished worker and runs it. The worker gets the caller's
 * session and contexts holder plus this instance's event hub and replacer factory. Dispose clears
 * both collaborators under the same lock, so a call already running completes and calls made after
 * disposal throw ObjectDisposedException.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RoutePointsFinishProcessor : 
        Disposable,
        IRoutePointsFinishProcessor
    {
        object _LockRoot = new object() ;

        IRouteManagerEventsNotificatable2 _EventConcentrator ;
        IRoutePointsSpecialReplacerFactory _RoutePointsSpecialReplacerFactory ;

        public RoutePointsFinishProcessor(
            IRouteManagerEventsNotificatable2 eventConcentrator,
            IRoutePointsSpecialReplacerFactory routePointsSpecialReplacerFactory)
        {
            _EventConcentrator = eventConcentrator
                ?? throw new ArgumentNullException("eventConcentrator") ;
            _RoutePointsSpecialReplacerFactory = routePointsSpecialReplacerFactory 
                ?? throw new ArgumentNullException("routePointsSpecialReplacerFactory") ;
        }

        #region IRoutePointsFinishProcessor

        public void SetPointFinished(
            ISession userSession,
            IRouteContextsHolder contextsHolder,
            DS.OID routeOID,
            params DS.OID[] pointOIDs)
        {
            lock (_LockRoot)
            {
                // A null event hub marks a disposed processor. It is checked inside the lock, so
                // it cannot change between the check and the use.
                if (_EventConcentrator == null) 
                    { throw new ObjectDisposedException("RoutePointsFinishProcessor") ; }

                RoutePointsFinished routePointsFinished = new RoutePointsFinished(
                    userSession, 
                    contextsHolder,
                    _EventConcentrator,
                    _RoutePointsSpecialReplacerFactory) ;
                routePointsFinished.SetPointFinished(routeOID, pointOIDs) ;
            }
        }

        #endregion

        #region Implementation of abstract Disposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Taking the lock here makes disposal wait for any SetPointFinished call in
                // progress.
                lock (_LockRoot)
                {
                    _EventConcentrator = null ;
                    _RoutePointsSpecialReplacerFactory = null ;
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
