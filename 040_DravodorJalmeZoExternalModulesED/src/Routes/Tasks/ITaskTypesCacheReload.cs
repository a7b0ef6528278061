/*
 * One parameterless operation that loads task types into a cache.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
	internal interface ITaskTypesCacheReload
	{
		void LoadTaskTypes();
	}
}
