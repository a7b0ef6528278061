/*
 * Common shape of a queued send record: receiver Edrpou and name plus the document, record and
 * user OIDs, on top of IQueueObject.
 */
using System.Collections.Generic;
using DS;
using Dravodor.TemplateLibrary.Queue;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue
{
    internal interface ISendRecordBase : IQueueObject
    {
        string RcvEdrpou { get; }
        string RcvName { get; }
        OID DocumentID { get; }
        OID RecordID { get; }
        OID UserID { get; }
    }
}
