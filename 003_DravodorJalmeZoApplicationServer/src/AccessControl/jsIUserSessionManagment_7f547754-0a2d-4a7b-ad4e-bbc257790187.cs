/*
 * Reading and ending user sessions. UserSessionInfo is a serializable snapshot of one session: its
 * owner, session id, origin, creation, last-access and expiry times, and an active flag. The
 * management interface lists sessions overall, per user, or grouped by user OID. It disconnects
 * sessions by user, by session id, or all at once, and the "all" calls take params lists of user
 * OIDs to skip.
 */
using System.Collections.Generic;
using System;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    /// <summary>
    /// The user session information
    /// </summary>
    [Serializable]
    public struct UserSessionInfo
    {
        public OID UserOID;
        public OID USID;
        public string Origin;
        public DateTime CreationTime;
        public DateTime LastAccessTime;
        public DateTime ExpirationTime;
        public bool Active;
    }

    public interface IUserSessionManagment
    {
        UserSessionInfo[] UserSessions { get; }
        Dictionary<OID, List<UserSessionInfo>> UserSessionsGroupedByUsers { get; }

        UserSessionInfo[] GetUserSessions(OID userOID);

        bool DisconnectUser(OID userOID);
        bool[] DisconnectUsers(params OID[] userOIDs);
        void DisconnectAllUsers(params OID[] excludeUserOIDs);

        bool DisconnectUserSession(OID usid);
        bool[] DisconnectUserSessions(params OID[] usids);

        bool[] DisconnectInactiveUsersSessions(params OID[] userOIDs);
        void DisconnectAllInactiveUsersSessions(params OID[] excludeUserOIDs);
    }
}
