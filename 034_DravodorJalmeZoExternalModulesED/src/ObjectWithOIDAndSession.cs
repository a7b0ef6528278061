/*
 * Base holder that ties an object OID to a session and caches the session's object data manager,
 * together with that manager's access control manager, for derived classes.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using DS;

using OID = DS.OID;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    public class ObjectWithOIDAndSession : IObjectWithOIDAndSession
    {
        protected OID _ObjectID;
        protected ISession _Session;
        protected IObjectDataManager _ObjectDataManagement;
        protected IManager _AccessControlManagement;

        public ObjectWithOIDAndSession(OID objectID, ISession session)
        {
            _ObjectID = objectID;
            _Session = session;
            // The session is dereferenced at once, so a null session throws here. Both managers
            // are read once and reused for the object's lifetime.
            _ObjectDataManagement = _Session.ObjectDataManager;
            _AccessControlManagement = _ObjectDataManagement.AccessControlManager;
        }

        public ISession Session
        {
            get
            {
                return _Session;
            }
        }

        public OID ID
        {
            get
            {
                return _ObjectID;
            }
        }
    }
}
