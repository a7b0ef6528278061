/*
 * Returns one bool and reports a second through the needMoveToFinished out parameter.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished
{
    internal interface IReviewPointNonBlocking
    {
        bool NeedSetExamineDate(OID taskPointID, out bool needMoveToFinished);
    }
}
