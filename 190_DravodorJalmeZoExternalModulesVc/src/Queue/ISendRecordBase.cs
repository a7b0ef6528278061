/*
 * Queue item describing one outgoing send record: recipient identifiers, the file and signatures
 * to send, the owning document and user, and multilateral and one-party signing flags, as loaded
 * by SendRecordLoader.
 */
using System.Collections.Generic;
using TQ = Dravodor.TemplateLibrary.Queue;
using Interfaces = Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue
{
    internal interface ISendRecordBase: TQ.IQueueObject
    {
        string RcvEdrpou { get; }
        string RcvMail { get; }
        DS.OID FileOID { get; }
        Interfaces.SignatureInfo[] DocumentSignatures { get; }
        DS.OID DocumentID { get; }
        DS.OID RecordID { get; }
        DS.OID UserID { get; }
        bool IsMultilateral { get; }
        bool SignatureOfOneParty { get; }
        DS.OID CategoryOID { get; }
    }
}
