/*
 * Declares a handler called after route points finish, taking the route context and any number of
 * point OIDs.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using DD = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.StepClose
{
    internal interface IStepCloseProcessor
    {
		void ProcessOnAfterPointsFinished (IRouteContext evContext, params DD[] pointsOIDs);
    }
}
