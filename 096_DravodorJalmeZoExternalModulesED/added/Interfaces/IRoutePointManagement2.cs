// No part defined it; written from its only caller, 040 ServerSession.GetInterface, which hands out the same
// route-point service under this interface name as under IRoutePointManagement (it uses no member of its own).
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
	/// <summary>
	/// Second name of the routing module's route-point service.
	/// </summary>
	public interface IRoutePointManagement2 : IRoutePointManagement
	{
	}
}
