/*
 * Makes sure the actors dictionary holds the DeleteChildren permission on one folder. It reads
 * that folder's ACL for Objects.ActorsDictionaryOID and, unless DeleteChildren is already Allowed,
 * writes an ACL that names only the DeleteChildren field, set to Allowed. The cloned admin session
 * is reused for both calls.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement
{
	public class IcomingToDepartmentACLCorrector
	{
		private ISession _Session;
		private DS.OID _Folder;

		public IcomingToDepartmentACLCorrector(ISession adminSession, DS.OID folder)
		{
			// A null session throws before Clone is reached, while the folder OID is stored
			// without any check.
			if (null == adminSession)
				throw new ArgumentNullException("adminSession");
			_Session = adminSession.Clone();
			_Folder = folder;
		}

		public void CheckAccessRights()
		{
			ACL acl = _Session.ObjectDataManager.AccessControlManager.GetACL(_Folder, Objects.ActorsDictionaryOID);

			if (acl.DeleteChildren == PermissionState.Allowed)
				return;

			ACL newAcl = new ACL();
			newAcl.DeleteChildren = PermissionState.Allowed;
			_Session.ObjectDataManager.AccessControlManager.SetACL(_Folder, Objects.ActorsDictionaryOID, newAcl, ACL.Fields.DeleteChildren);
		}
	}
}
