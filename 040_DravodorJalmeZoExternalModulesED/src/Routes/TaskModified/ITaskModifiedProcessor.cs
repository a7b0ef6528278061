/*
 * Declares processing a batch of modification event holders. It extends IDisposable, so its owner
 * must dispose it when done.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified
{
	internal interface ITaskModifiedProcessor : IDisposable
	{
		void Process (IList<EventHolderModified2> holders);
	}
}
