/*
 * Declares reloading task types in response to one object modification notice.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes
{
	internal interface ITaskTypesReload
	{
		void ReloadTaskTypes (DS.Events.ObjectModified objModifiedInfo);
	}
}
