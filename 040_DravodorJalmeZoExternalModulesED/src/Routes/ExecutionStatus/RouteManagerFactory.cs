/*
 * Supplies IRouteManager instances by asking the external modules manager for the interface that
 * the "Business logic" module exposes under IRouteManager's full type name. The constructor
 * rejects a null manager, and the cast throws InvalidCastException if another type comes back.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
    class RouteManagerFactory : IRouteManagerFactory
    {
        private IManager _ExternalModulesManager;
        public RouteManagerFactory(IManager externalModulesManager)
        {
            _ExternalModulesManager = externalModulesManager ?? throw new ArgumentNullException("externalModulesManager");
        }

        public IRouteManager GetManager()
        {
            return (IRouteManager)_ExternalModulesManager.GetExternalModuleInterface("Business logic",
                typeof(IRouteManager).FullName);
        }
    }
}
