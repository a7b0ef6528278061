/*
 * Handles an object-modified notification by reloading the task types cache, and traces any
 * failure instead of rethrowing it.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks;
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes
{
    class TaskTypesReload : ITaskTypesReload
    {
        readonly ITaskTypesCacheReload _TaskTypesCacheReload;

        public TaskTypesReload(ITaskTypesCacheReload taskTypesCacheReload)
        {
            if(taskTypesCacheReload == null) 
                throw new ArgumentNullException(nameof(taskTypesCacheReload));

            _TaskTypesCacheReload = taskTypesCacheReload;
        }

        /// <summary>
        /// Exceptions from the reload are caught and written to the main trace source, so they
        /// never reach the caller.
        /// </summary>
        public void ReloadTaskTypes(ObjectModified objModifiedInfo)
        {
            try
            {
                _TaskTypesCacheReload.LoadTaskTypes();
            }
            catch (Exception e)
            {
                TraceSources.Main.Instance.TraceError("_TaskTypesCacheReload.LoadTaskTypes failed update task types: " + e.ToString());
            }
        }
    };
}
