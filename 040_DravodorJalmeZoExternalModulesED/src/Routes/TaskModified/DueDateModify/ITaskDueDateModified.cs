/*
 * Declares a handler for a task term change, given one modification event holder.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified.DueDateModify
{
	internal interface ITaskDueDateModified
	{
		void ProcessTaskTermChange (EventHolderModified2 holder);
	}
}
