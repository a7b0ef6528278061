using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{
    /// <summary>
    /// Sessions are identified by their usid rather than by a UserSessionInfo, because a
    /// deserialized copy of that info cannot reach its session.
    /// </summary>
    internal interface IUserSessionsInternal
    {
        /// <summary>
        /// Returns an array of sessions for specified user.
        /// </summary>
        UserSessionInfo[] GetUserSessions(OID userOID);
        /* Note 26.1.16
         * There is a reason that these methods do not accept UserSessionInfo as example.
         * The use of the origin supplier is rare and it might be changed. 
         * Wherever such info argument is deserialized passed between applications, it may be cloned.
         * deserialized clone will have that delegate empty and won't be able
         * to find the session to kiock.
         * This should be the resoon of not using UserSessionInfo as session identifiers.
         */        
        /// <summary>
        /// Checks validity of parameters (i.e. OID of session).
        /// If the session EXISTS ONLY then it ties to disconnect it.
        /// The operation is considered successfull 
        /// </summary>
        /// <param name="usid">usid of session to try to disconnect</param>
        /// <param name="reason">reason for disconnecting the session</param>
        /// <returns>true, if the active session is found and that the disconnect attempt was succesfull, false otherwise</returns>
        bool DisconnectUserSession(OID usid, DS.Events.UserKickByServerReason reason);
        /// <summary>
        /// Checks validity of parameters (i.e. OID of session, kicker).
        /// If the session EXISTS ONLY then it ties to disconnect it.
        /// The operation is considered successfull 
        /// </summary>
        /// <param name="usid">usid of session to try to disconnect</param>
        /// <param name="kicker">User to kick the session</param>
        /// <returns>true, if the active session is found and that the disconnect attempt was succesfull, false otherwise</returns>
        bool DisconnectUserSession(OID usid, OID kicker);
        /// <summary>
        /// Returns an array of all sessions.
        /// </summary>
        UserSessionInfo[] UserSessions { get; }

        /// <summary>
        /// Returns a collection of user sessions groupped by user id.
        /// </summary>
        /// <returns>Dictionary of users with list of theirs sessions.</returns>
        Dictionary<OID, List<UserSessionInfo>> UserSessionsGroupedByUsers { get; }
    }

    /// <summary>
    /// Called on each session creation and destruction, so listeners can keep their own view of the
    /// live sessions.
    /// </summary>
    internal interface IUserSessionsCreationNotificator
    {
        void SessionCreated(ISession session);
        void SessionDestroyed(ISession session);
    }

    /// <summary>
    /// Drops a user's sessions after that user's data has been changed, so the change applies from
    /// the next login.
    /// </summary>
    internal interface  IRemoveSessionsAfterModification
    {
        /// <summary>
        /// Removes sessions
        /// </summary>
        /// <param name="userID">OID of user than should be currently connected</param>
        /// <param name="connectedUserID">OID of user that currenlty connected, should be to make these actions</param>
        void RemoveUserSessions(OID userID, OID connectedUserID);
    }
}
