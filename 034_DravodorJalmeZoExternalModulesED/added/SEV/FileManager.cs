// The "EDMS" module's files of documents (096 IFileManager), which no part held, for one user's session, written from its caller (125's
// SignWithPDFGenerate, which then uploads the file's body): a file object in the document's attachments, named after the file, that
// its actors get with the rights they have on the document.
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.SEV
{
	class FileManager : DisposableMarshalByRefObject, IFileManager
	{
		readonly ISession _Session;

		public FileManager(ISession session)
		{
			_Session = session;
		}

		public OID CreateFileAndGrantACL(OID documentOID, string fileName)
		{
			var data = _Session.ObjectDataManager;
			string name = Path.GetFileName(fileName);
			OID file = data.CreateObject(documentOID, Message.PR_MESSAGE_ATTACHMENTS,
				ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(name, Attachment.PR_ATTACH_FILENAME),
				ObjectPropertyBuilder.Create(name, Attachment.PR_ATTACH_LONG_FILENAME),
				ObjectPropertyBuilder.Create(Path.GetExtension(name), Attachment.PR_ATTACH_EXTENSION));
			OID[] actors = data.AccessControlManager.GetEffectiveActors(documentOID) ?? new OID[0];
			if (actors.Length > 0)
			{
				ACL[] rights = data.AccessControlManager.GetEffectiveACLs(documentOID, actors);
				var fields = new ACL.Fields[actors.Length];
				for (int i = 0; i < fields.Length; i++)
					fields[i] = ACL.Fields.All;
				data.AccessControlManager.SetACLs(file, actors, rights, fields);
			}
			return file;
		}
	}
}
