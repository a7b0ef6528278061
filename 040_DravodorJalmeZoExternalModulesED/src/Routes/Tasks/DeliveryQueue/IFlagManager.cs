/*
 * A disposable per-point flag store: ask whether a point needs processing, then mark it done or
 * required.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
    internal interface IFlagManager: IDisposable
    {
        bool NeedToProcess(OID pointID);
        void MarkAsDone(OID pointID);
        void MarkAsRequiredProcessing(OID pointID);
    }
}
