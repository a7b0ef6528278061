// The "EDMS" module's files with their digital signatures (096 IFilesWithDigitalSignature), which no part held, for one user's session,
// written from its caller (112's NPA card, as a letter is made from an NPA document): the files of one document are copied, with their
// bodies and their signature records (the server copies an object's children with it), into another's attachments.
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.SEV
{
	class FilesWithDigitalSignature : DisposableMarshalByRefObject, IFilesWithDigitalSignature
	{
		readonly ISession _Session;

		public FilesWithDigitalSignature(ISession session)
		{
			_Session = session;
		}

		public void CopyFilesWithSignatures(OID sourceDocumentOID, OID targetDocumentOID)
		{
			OID[] files = _Session.ObjectDataManager.GetChildren(sourceDocumentOID, Message.PR_MESSAGE_ATTACHMENTS);
			if (files != null && files.Length > 0)
				_Session.ObjectDataManager.CopyObjects(files, targetDocumentOID, Message.PR_MESSAGE_ATTACHMENTS);
		}
	}
}
