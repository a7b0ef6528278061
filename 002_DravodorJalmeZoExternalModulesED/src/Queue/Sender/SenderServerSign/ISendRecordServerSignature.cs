/*
 * Send record variant that, beyond ISendRecordBase, only names the file OID for the PDF body.
 */
using System.Collections.Generic;

using DS;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderServerSign
{
    internal interface ISendRecordServerSignature : ISendRecordBase, IQueueObject
    {
        OID FileForPDFBody { get; }
    }
}
