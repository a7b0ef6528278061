/*
 * Builds notification data for the current user and for each user the current user can act as.
 * GetNotificationFolders collects those IDs and calls _GetNotifDataForUser for each of them. That
 * method clones the admin session, acts as the user inside the clone, and lets
 * UserNotificationData read the user's data and initialize the settings when needed. The user
 * session supplies only the identity and the act-as list, while all data access runs through the
 * admin session or its clones.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    using System;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Messaging = Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;

    using Foundation = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
    using Dravodor.TemplateLibrary;
    using System.Collections.Generic;
    public class Manager : DisposableMarshalByRefObject, INotificationManager, IDisposable
    {
        ISession _UserSession;
        ISession _AdminSession;
        public Manager(ISession adminSession, ISession userSession)
        {
            _UserSession = userSession;
            _AdminSession = adminSession;
        }

        /// <summary>
        /// Gets notification folders from user, actasusers and actasusers members
        /// </summary>
        public NotificationData[] GetNotificationFolders()
        {
            var userId = _UserSession.AccessControlManager.CurrentUserOID;
            var actAsMembers = _UserSession.AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs();

            List<DS.OID> uids = new List<DS.OID>();
            uids.Add(userId);

            // The current user comes first; the act-as list is appended without removing
            // duplicates, so a repeated ID yields a repeated entry.
            if (actAsMembers != null && actAsMembers.Length > 0) 
            {
                uids.AddRange(actAsMembers);
            }

            var users = uids.ToArray();

            List<NotificationData> data = new List<NotificationData>();
            for (int i = 0; i < users.Length; i ++)
            {
                var usr = users[i];
                NotificationData r = _GetNotifDataForUser(usr);
                if (r != null)
                {
                    data.Add(r);
                }
            }
            return data.ToArray();
        }

        NotificationData _GetNotifDataForUser(DS.OID userID)
        {
            try
            {
                // The clone is disposed when this block exits, after EndActAs in the inner finally
                // has run.
                using (ISession userSession = _AdminSession.Clone())
                {
                    userSession.AccessControlManager.RoleManager.BeginActAs(userID);
                    try
                    {
                        // The clone, acting as the user, is passed as the user session, and the
                        // original admin session as the admin session.
                        UserNotificationData userData = new UserNotificationData(userID, userSession, _AdminSession);
                        return userData.NotificationInfo;
                    }
                    finally
                    {
                        userSession.AccessControlManager.RoleManager.EndActAs();
                    }
                }
            }
            catch (Exception e)
            {
                // The error is traced with the user ID and rethrown, so one failing user makes the
                // whole GetNotificationFolders call fail.
                TraceSources.Main.Instance.TraceError("_GetNotifDataForUser: userID={0}, error {1}",
                    userID.ToStringRepresentation(),
                    e.ToString());
                throw;
            }
        }
     }
}
