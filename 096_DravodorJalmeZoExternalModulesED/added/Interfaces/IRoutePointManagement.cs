// No part defined it; written from its callers (001 EDMSRoutePointHolder) and its implementations
// (040 Routes/Tasks/RoutePointManagement, 034 RoutePointManagementMarshaled).
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
	/// <summary>
	/// Route-point tasks of the routing module: accepting a task point for execution.
	/// </summary>
	public interface IRoutePointManagement
	{
		bool AcceptRoutePointToExecution(DS.OID routePointOID);

		void AcceptRoutePointToExecution2(DS.OID routePointOID);
	}
}
