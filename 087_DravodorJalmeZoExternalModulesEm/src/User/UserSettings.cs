/*
 * Holds the notification settings that UserSettingsLoader reads for one user.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.WebSite;
using static Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.SubsystemMailingNotifications;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.User
{
    internal class UserSettings
    {
        #region Constructor...

        public UserSettings()
        {
        }

        #endregion

        #region Properties...

        /// <summary>
        /// Set only when the AccountOptions property was returned; otherwise left at its default.
        /// </summary>
        public AccountOptions UserAccountOptions { get; set; }

        /// <summary>
        /// Null when not found; UserState treats a null or empty address as notifications disabled.
        /// </summary>
        public String EmailForNotifications { get; set; }

        /// <summary>
        /// Either the user's own web server value or the library-wide URL, and can be null or
        /// empty.
        /// </summary>
        public string WebSiteURL { get; set; }

        #endregion
    }
}
