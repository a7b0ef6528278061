/*
 * Sends a route task for a record, given the record's updated display name.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.NotifyByRouteTask
{
    internal interface INotifyUserByRouteTask
    {
        void SendTask(OID recordID, string recordUpdatedDisplayName);
    }
}
