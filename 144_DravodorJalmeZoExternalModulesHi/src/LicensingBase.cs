using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.History
{
	///<summary>Base licensing implementation.</summary>
	class LicensingBase
	{
		protected ISession _Session;

		///<summary>Basic constructor.</summary>
		///<param name="session">Session instance.</param>
		public LicensingBase(ISession session)
		{
			_Session = session;
		}

		///<summary>Changes access to objects as specified by allow parameter.</summary>
		///<param name="allow">If <b>true</b> allows access to specified objects. If <b>false</b> revokes access to specified objects.</param>
		///<param name="objects">List of objects which will have their access rights changed.</param>
		protected void SetAccessForObjects(bool allow, params OID[] objects)
		{
            // A null or empty list changes nothing.
            if ((objects == null) || (objects.Length == 0))
            {
                return;
            }

			for (int i = 0; i < objects.Length; i++)
			{
				OID oid = objects[i];
				ACL acl = _Session.ObjectDataManager.AccessControlManager.GetACL(oid, Objects.ActorsDictionaryOID);
				if (allow)
				{
                    // The ACL is written only when the read permission actually changes, so
                    // repeated calls do no extra writes.
                    if (acl.Read == PermissionState.Denied)
                    {
					    acl.Read = PermissionState.Allowed;
						_Session.ObjectDataManager.AccessControlManager.SetACL(oid, Objects.ActorsDictionaryOID, acl, ACL.Fields.Read);
					}
				}
				else
				{
                    if (acl.Read != PermissionState.Denied)
                    {
					    acl.Read = PermissionState.Denied;
						_Session.ObjectDataManager.AccessControlManager.SetACL(oid, Objects.ActorsDictionaryOID, acl, ACL.Fields.Read);
					}
				}
			}
		}

		///<summary>Change access rights.</summary>
		///<param name="allow">If <b>true</b> allows specified rights. If <b>false</b> revokes specified rights.</param>
		protected virtual void SetAccess(bool allow)
		{
		}
	}
}
