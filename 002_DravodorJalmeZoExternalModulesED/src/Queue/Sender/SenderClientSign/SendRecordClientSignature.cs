/*
 * Queue record for a send whose files were signed on the client. On top of the common record data
 * held by SendRecordBase, it carries the signed XML and PDF single packs, the signed attachments
 * and the PDF file name, all set once in the constructor.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign
{
	internal class SendRecordClientSignature : SendRecordBase, ISendRecordClientSignature
	{
		public SendRecordClientSignature(OID queueRecordID, OID userID, OID documentID, string rcvEdrpou, string rcvName,
			FileSinglePackSign[] additionalFiles, byte[] xmlSinglePack, byte[] pdfSinglePack, string pdfBodyFileName)
			: base(queueRecordID, userID, documentID, rcvEdrpou, rcvName)
		{
			AdditionalFiles = additionalFiles;
			XmlSinglePack = xmlSinglePack;
			PdfSinglePack = pdfSinglePack;
			PdfBodyFileName = pdfBodyFileName;
		}

		public FileSinglePackSign[] AdditionalFiles { get; private set; }
		public byte[] XmlSinglePack { get; private set; }
		public byte[] PdfSinglePack { get; private set; }
		public string PdfBodyFileName { get; private set; }
	}
}
