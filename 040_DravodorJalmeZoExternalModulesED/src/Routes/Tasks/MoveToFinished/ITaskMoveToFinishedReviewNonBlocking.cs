/*
 * A single boolean check made on one task point OID.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished
{
    internal interface ITaskMoveToFinishedReviewNonBlocking
    {
        bool CheckReviewPointMoveToFinishedProcessing(OID taskPointID);
    }
}
