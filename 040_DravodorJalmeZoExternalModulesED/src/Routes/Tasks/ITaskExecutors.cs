/*
 * Exposes a task's single executor and its array of co-executors as read-only OIDs.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal interface ITaskExecutors
    {
        DS.OID[] CoExecutors { get; }
        DS.OID Executor { get; }
    }
}
