/*
 * Sends a one-off notification email about a document to a single user. The calling session must
 * belong to a member of the Administrators group. The user state service then decides whether the
 * user receives notifications and supplies the address and web site base URL. A link to the
 * document's browser page is built from that URL, wrapped in resource templates and handed to the
 * email sender.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.EmailSend;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.User;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.UserNotificationState;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.NotifManager
{
    internal class EmailNotificationManager : DisposableMarshalByRefObject, IEmailNotificationManager
    {
        #region Private members...

        private ISession _Session;
        private IEmailSender _EmailSender;
        private IUserState _UserState;

        #endregion

        #region Constructor...

        public EmailNotificationManager(ISession session, IEmailSender emailSender, IUserState userState)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
            this._EmailSender = emailSender ?? throw new ArgumentNullException("emailSender");
            this._UserState = userState ?? throw new ArgumentNullException("userState");
        }

        #endregion

        #region Methods...

        public bool SendNotificationEmail(OID userID, OID documentID, string subject, string text)
        {
            //I hope you don't call this method from the browser js ;) because we don't want to let any office worker to call this method
            //and send generic emails to some user
            //We are limiting emails exactly for notifications profile

            bool inGroup = _Session.AccessControlManager.UserManagment.IsUserInGroup(_Session.AccessControlManager.CurrentUserOID, Objects.AdministratorsGroupOID);
            // A session outside the Administrators group is rejected with an exception rather than
            // a false result, so callers cannot mistake a refusal for disabled notifications.
            if(!inGroup)
                throw new System.ArgumentException("Admin session required");            

            UserSettings settings;
            // False here means nothing was sent: there is no registration record, no loaded
            // settings or an empty notification address.
            if(!_UserState.IsUserEmailNotificationsEnabled(userID, out settings))
                return false;

            string email = settings.EmailForNotifications;
            string url = string.Empty;
            string webServerURL = settings.WebSiteURL;
            if(!string.IsNullOrEmpty(webServerURL))
            {
                if(webServerURL[webServerURL.Length - 1] != '/')
                    webServerURL += "/";

                url = string.Format("{0}ObjectBrowser/Show/{1}", webServerURL, documentID.ToStringRepresentation());
            }

            string HREFText = string.Empty;
            // With no base URL the link text stays empty, so the body is sent without a hyperlink.
            if(!string.IsNullOrEmpty(url))
            {
                HREFText = string.Format(Resources.HrefText, url);
            }

            string msg = string.Format(Resources.NotificationGenericAboutDocument, text, HREFText);
            _EmailSender.Send(email, subject, msg);

            return true;
        }
        #endregion
    }
}
