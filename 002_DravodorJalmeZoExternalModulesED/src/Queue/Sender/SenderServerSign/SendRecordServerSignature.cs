/*
 * Queue record for a server-signed send: besides the common data held by SendRecordBase, it adds
 * only the ID of a stored file chosen as the PDF body, fixed at construction.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderServerSign
{
	internal class SendRecordServerSignature : SendRecordBase, ISendRecordServerSignature
	{
		public SendRecordServerSignature(OID queueRecordID, OID userID, OID documentID, string rcvEdrpou, string rcvName, OID fileIDForPDFBody) :
			base(queueRecordID, userID, documentID, rcvEdrpou, rcvName)
		{
			FileForPDFBody = fileIDForPDFBody;
		}

		public OID FileForPDFBody { get; private set; }
	}
}
