/*
 * Moves a task point to finished given its type, author and executors; a second method handles one
 * executor per task.
 */
using DS;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished
{
    interface ITaskMoveToFinished
    {
        void MoveToFinished(OID taskPointID, OID taskTypeID, OID authorID, OID executorID, OID originalExecutorID, params OID[] coExecutors);
        void MoveToFinishedForExecutor(OID taskID, OID executorID);
    }
}
