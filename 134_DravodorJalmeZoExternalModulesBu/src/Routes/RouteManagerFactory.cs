/*
 * Creates route managers that share one set of collaborators. The constructor stores an
 * administrative session, the event subscription and notification hubs, a factory for special
 * point replacers, a point-finish processor and route storage, and rejects null for any of them.
 * The ContextsHolder property is set separately and must be assigned before the first
 * CreateRouteManager call, which otherwise throws. Each call then builds a new Manager for the
 * given user session and passes it the admin session and every stored collaborator. Managers
 * created for different users therefore share these instances.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Structure;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Storage;
using Dravodor.TemplateLibrary;
using PMC = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Z = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RouteManagerFactory : IRouteManagerFactory
    {
        ISession _SessionAdmin ;
        IRouteEventsSubscribe _RouteEventSubcribe ;
        IRouteManagerEventsNotificatable2 _RouteEventConcentrator ;
        IRoutePointsSpecialReplacerFactory _RoutePointsSpecialReplacerFactory ;
        IRoutePointsFinishProcessor _RoutePointsFinishProcessor ;
        IRouteStorage _RouteStorage ;

        public RouteManagerFactory(
            ISession adminSession,
            IRouteEventsSubscribe routeEventSubcribe,
            IRouteManagerEventsNotificatable2 routeEventConcentrator,
            IRoutePointsSpecialReplacerFactory routePointsSpecialReplacerFactory,
            IRoutePointsFinishProcessor routePointsFinishProcessor,
            IRouteStorage routeStorage)
        {
            _SessionAdmin = adminSession 
                ?? throw new ArgumentNullException("adminSession") ;
            _RouteEventSubcribe = routeEventSubcribe 
                ?? throw new ArgumentNullException("routeEventSubcribe") ;
            _RouteEventConcentrator = routeEventConcentrator
                ?? throw new ArgumentNullException("routeEventConcentrator") ;
            _RoutePointsSpecialReplacerFactory = routePointsSpecialReplacerFactory 
                ?? throw new ArgumentNullException("routePointsSpecialReplacerFactory") ;
            _RoutePointsFinishProcessor = routePointsFinishProcessor 
                ?? throw new ArgumentNullException("routePointsFinishProcessor") ;
            _RouteStorage = routeStorage 
                ?? throw new ArgumentNullException("routeStorage") ;
        }

        /// <summary>
        /// Set after construction rather than through the constructor. CreateRouteManager reads it
        /// on every call, so a value assigned later is used by managers created from then on.
        /// </summary>
        internal IRouteContextsHolder ContextsHolder { get; set; }

        #region IRouteManagerFactory Members

        public IRouteManager CreateRouteManager(ISession userSession)
        {
            // Stops the factory from being used before ContextsHolder is assigned. The user
            // session itself is not checked here and goes to the Manager as given.
            if (ContextsHolder == null) { throw new ApplicationException("ContextsHolder must be set immediately after the constructor") ; }
            return new Manager(_SessionAdmin, userSession, ContextsHolder, _RouteEventSubcribe, _RouteEventConcentrator, _RoutePointsSpecialReplacerFactory, _RoutePointsFinishProcessor, _RouteStorage) ;
        }

        #endregion
    }
}
