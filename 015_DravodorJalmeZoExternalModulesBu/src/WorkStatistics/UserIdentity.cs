/*
 * Holds a user OID, an acting user OID, a USID and an origin string, each set once in the
 * constructor and exposed only through read-only properties of a serializable class.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics
{
    [Serializable]
    public class UserIdentity
    {
        OID _UserOID;
        OID _ActingUserOID;
        OID _USID;
        string _Origin;

        public OID UserOID { get { return _UserOID; } }

        public OID ActingUserOID { get { return _ActingUserOID; } }

        public OID USID { get { return _USID; } }

        public String Origin { get { return _Origin; } }

        public UserIdentity(OID userOID, OID actingUserOID, OID usid, String origin)
        {
            _UserOID = userOID;
            _ActingUserOID = actingUserOID;
            _USID = usid;
            _Origin = origin;
        }
    }
}
