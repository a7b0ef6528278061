/*
 * Decides whether the email notifications module is licensed by reading the "NotificationsRouting"
 * user value from the session's licensing manager.
 */
using System;
using System.Web;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Licensing;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Licensing
{
    internal class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
    {
        #region Private members...

        private ISession _Session;

        #endregion

        #region Constructor...

        public ModuleLicensing(ISession session)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
        }

        #endregion

        #region Methods...

        public bool ValidateLicense()
        {
            bool val;
            // TryParse leaves val false when the value is null or does not parse, so only text
            // such as "True" or "true" counts as licensed.
            bool.TryParse(_Session.LicensingManager.GetLicenseUserValue("NotificationsRouting"), out val);
            if(!val)
                return false;

            return true;
        }

        #endregion
    }
}
