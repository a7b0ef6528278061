/*
 * Decides whether a user should receive email notifications and hands back their loaded settings.
 * Notifications count as enabled only when the delivery registration record exists, the user's
 * settings load and the notification address is non-empty.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library;
using static Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.SubsystemMailingNotifications;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.User;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.UserNotificationState
{
    internal class UserState : IUserState
    {
        #region Private members...

        private IObjectDataManager _Obj;
        private IUserSettingsLoader _UserSettingsLoader;

        #endregion

        #region Constructor...

        public UserState(IObjectDataManager obj, IUserSettingsLoader userSettingsLoader)
        {
            this._Obj = obj ?? throw new ArgumentNullException("obj");
            this._UserSettingsLoader = userSettingsLoader ?? throw new ArgumentNullException("userSettingsLoader");
        }

        #endregion

        #region Methods...

        public bool IsUserEmailNotificationsEnabled(OID userID, out UserSettings userSettings)
        {
            // Cleared first so the out parameter is null on the earliest return; on the later
            // false returns it may still hold loaded settings, so callers should go by the return
            // value.
            userSettings = null;

            // A missing registration record turns notifications off for every user, before any
            // per-user read.
            if(!_Obj.GetExistance(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID))
                return false;

            userSettings = _UserSettingsLoader.Load(userID);
            if(userSettings == null)
                return false;

            if(string.IsNullOrEmpty(userSettings.EmailForNotifications))
                return false;

            return true;
        }

        #endregion
    }
}
