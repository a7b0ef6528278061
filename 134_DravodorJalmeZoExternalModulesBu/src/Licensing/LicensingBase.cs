/*
 * Grants or withdraws read access on objects through their ACL entry for
 * Objects.ActorsDictionaryOID, for licensing checks. A derived class overrides SetAccess to name
 * its objects and passes them to SetAccessForObjects. That method writes back only the Read field,
 * and only when the state must change.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing
{
    using ApplicationServer;


    internal class LicensingBase
    {
        protected ISession _Session;

        public LicensingBase(ISession session)
        {
            _Session = session;
        }

        protected void SetAccessForObjects(bool allow, params DS.OID[] objects)
        {
            // Null or empty input does nothing, so a caller may pass no objects.
            if (objects == null || objects.Length == 0)
                return;

            // Existence comes from one batch call and is read by index, so objects that do not
            // exist are skipped and their ACL is never touched.
            bool[] existence = _Session.ObjectDataManager.GetExistance(objects);
            for (int i = 0; i < objects.Length; i++)
                if (existence[i])
                {
                    DS.OID oid = objects[i];
                    var acl = _Session.ObjectDataManager.AccessControlManager.GetACL(oid, Objects.ActorsDictionaryOID);

                    // Allowing only lifts an explicit Denied and leaves any other read state as it
                    // is; denying sets Denied on any state that is not already Denied.
                    if (allow)
                    {
                        if (acl.Read == PermissionState.Denied)
                        {
                            acl.Read = PermissionState.Allowed;
                            _Session.ObjectDataManager.AccessControlManager.SetACL(
                                oid, Objects.ActorsDictionaryOID, acl, ACL.Fields.Read);
                        }
                    }
                    else if (acl.Read != PermissionState.Denied)
                    {
                        acl.Read = PermissionState.Denied;
                        _Session.ObjectDataManager.AccessControlManager.SetACL(
                            oid, Objects.ActorsDictionaryOID, acl, ACL.Fields.Read);
                    }
                }



        }

        /// <summary>
        /// The base implementation does nothing; derived classes supply the objects.
        /// </summary>
        protected virtual void SetAccess(bool allow)
        {

        }
    }
}
