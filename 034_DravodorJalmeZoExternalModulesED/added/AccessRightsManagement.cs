// The "EDMS" module's access rights of folders (096 IAccessRightsManagement), which no part held, in its plainest form from its caller
// (112 ApplyRightsForm, the sharing page's "typical permissions to work with documents" of a published folder): each user and group the
// folder is opened to (its publication's Access list, which 037's FolderAccessForm edits) may read the folder and add documents to it,
// and read and change the documents and folders it holds.
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.TemplateLibrary;
using DS;
using Access = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Publication.BasePublication.Attributes.Access;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	class AccessRightsManagement : DisposableMarshalByRefObject, IAccessRightsManagement
	{
		private readonly ISession _Session;

		public AccessRightsManagement(ISession session)
		{
			_Session = session;
		}

		public void ApplyStandartRightsForFolder(OID folderOID)
		{
			IObjectDataManager data = _Session.ObjectDataManager;
			ObjectProperty access = data.GetProperties(folderOID, Access.Tag)[0];
			if (!access.PropertyTag.IsEquals(Access.Tag))
				return;
			var folderRights = new ACL { Read = PermissionState.Allowed, CreateChildren = PermissionState.Allowed };
			var documentRights = new ACL { Read = PermissionState.Allowed, Modify = PermissionState.Allowed };
			var done = new HashSet<OID>(OIDs.EqualityComparer.Instance);
			var folders = new Queue<OID>(new[] { folderOID });
			while (folders.Count > 0)
			{
				OID folder = folders.Dequeue();
				if (!done.Add(folder))
					continue;
				OID[] documents = data.GetChildren(folder, Folder.Documents.Tag) ?? new OID[0];
				foreach (OID actor in access.Value.GetMVoidVal())
				{
					data.AccessControlManager.SetACL(folder, actor, folderRights, ACL.Fields.Read | ACL.Fields.CreateChildren);
					foreach (OID document in documents)
						data.AccessControlManager.SetACL(document, actor, documentRights, ACL.Fields.Read | ACL.Fields.Modify);
				}
				foreach (OID child in data.GetChildren(folder, Folder.Folders.Tag) ?? new OID[0])
					folders.Enqueue(child);
			}
		}
	}
}
