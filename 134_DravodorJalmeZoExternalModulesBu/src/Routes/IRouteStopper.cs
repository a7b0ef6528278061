using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Остановка маршрутов (в том числе и досрочная).
    /// </summary>
    internal interface IRouteStopper
    {
        /// <summary>
        /// forceStop allows a route to be stopped early.
        /// </summary>
        void StopRoutes(OID[] routeOIDs, bool forceStop, bool directCallFromManager);
    }
}
