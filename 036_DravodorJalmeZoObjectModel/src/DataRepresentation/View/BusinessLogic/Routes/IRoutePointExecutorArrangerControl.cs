using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Enables to assign route points to executors.
    /// </summary>
    public interface IRoutePointExecutorArrangerControl
    {
        /// <summary>
        /// Gets the executors.
        /// </summary>
        /// <value>The executors.</value>
        OID[] Executors { get; set; }
        /// <summary>
        /// Gets the executor to point map.
        /// </summary>
        /// <value>The executor to point map.</value>
        Dictionary<OID, OID> ExecutorToPointMap { get; set; }
        /// <summary>
        /// Applies the route arrange.
        /// </summary>
        /// <param name="mode">The mode.</param>
        void ApplyRouteArrange(RoutePointArrangeMode mode, JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager routeManager);
    }
}
