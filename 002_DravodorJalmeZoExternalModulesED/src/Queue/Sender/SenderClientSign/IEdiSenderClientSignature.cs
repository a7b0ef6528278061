/*
 * Sends a Request on behalf of a department using a client-signature send record, and returns an
 * EdiSendResult.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign
{
    internal interface IEdiSenderClientSignature
    {
        EdiSendResult Send(IDepartmentInfo depInfo, Request request, ISendRecordClientSignature sendRecordClientSignature);
    }
}
