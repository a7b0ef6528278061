/*
 * Loads one send record by OID, typed as the shared ISendRecordBase.
 */
using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Queue;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.NotifyByRouteTask
{
    internal interface IRecordUserAndDocumentLoader
    {
        ISendRecordBase GetRecord(OID recordID);
    }
}
