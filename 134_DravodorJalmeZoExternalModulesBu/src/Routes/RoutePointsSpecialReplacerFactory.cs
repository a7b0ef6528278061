/*
 * Builds route-point special replacers that each share one fixed list of executor replacers. The
 * route-author replacer comes before the department-head replacer, which gives it precedence
 * because the first replacer that accepts a point wins.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RoutePointsSpecialReplacerFactory : IRoutePointsSpecialReplacerFactory
    {
        private IWorkflowsLicensing               _WorkflowsLicensing;
        private IRoutePointExecutorReplacer[]     _Replacers;

        public RoutePointsSpecialReplacerFactory(IWorkflowsLicensing workflowsLicensing)
        {
            _WorkflowsLicensing = workflowsLicensing
                ?? throw new ArgumentNullException("workflowsLicensing");

            // Created once per factory, so every replacer from `CreateReplacer` shares these
            // instances.
            _Replacers = new IRoutePointExecutorReplacer[]
            {
                new RoutePointExecutorReplacerRouteAuthor(workflowsLicensing),
                new RoutePointExecutorReplacerDepartmentHead(),
            };
        }

        /// <summary>
        /// Each call returns a fresh replacer with empty lookup caches, bound to the given data
        /// manager.
        /// </summary>
        public IRoutePointsSpecialReplacer CreateReplacer(IObjectDataManager obj)
        {
            return new RoutePointsSpecialReplacer(obj, _Replacers);
        }
    }
}
