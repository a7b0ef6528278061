/*
 * Loads a user's notification address, web server URL and account options in a single property
 * read. When the user has no web server value of their own, it falls back to the library-wide URL
 * from IWebSiteURL.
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
    internal class UserSettingsLoader : IUserSettingsLoader
    {
        #region Private members...

        private IObjectDataManager _Obj;
        private IWebSiteURL _WebSiteURL;

        #endregion

        #region Constructor...

        public UserSettingsLoader(IObjectDataManager obj, IWebSiteURL webSiteURL)
        {
            this._Obj = obj ?? throw new ArgumentNullException("obj");
            this._WebSiteURL = webSiteURL ?? throw new ArgumentNullException("webSiteURL");
        }

        #endregion

        #region Methods...

        public UserSettings Load(OID userID)
        {
            // The three tags are requested in this order and the results are then read by
            // position, so the indexes below depend on GetProperties returning entries in request
            // order.
            ObjectProperty[] props = _Obj.GetProperties(userID, new TPropertyTag[]
            {
                Schema.SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag,
                Library.Attributes.WebServer.Tag,
                ApplicationServer.AccessControl.Schema.PropertyTags.AccountOptions
            });
            // Null means no properties came back at all; UserState then reports notifications as
            // disabled.
            if(props==null || props.Length==0)
                return null;

            UserSettings settings = new UserSettings();

            // Each position's tag is compared before use, so an entry holding some other tag
            // leaves that setting unset.
            if(props[0].PropertyTag.IsEquals(Schema.SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag))
                settings.EmailForNotifications = props[0].Value.GetstrVal();

            // If position 1 does not hold the user's web server tag, the library-wide URL is used;
            // it may be null or empty, in which case emails carry no document link.
            if(props[1].PropertyTag.IsEquals(Library.Attributes.WebServer.Tag))
                settings.WebSiteURL = props[1].Value.GetstrVal();
            else
                settings.WebSiteURL = _WebSiteURL.GetWebSiteURL();

            // The stored number is cast straight to the AccountOptions enum.
            if(props[2].PropertyTag.IsEquals(ApplicationServer.AccessControl.Schema.PropertyTags.AccountOptions))
                settings.UserAccountOptions = (AccountOptions)props[2].Value.GetlVal();

            return settings;
        }

        #endregion
    }
}
