/*
 * Wraps an address description for an external IMAP account and lazily supplies its IMAP server
 * account settings, creating an empty settings object on first access so callers always receive a
 * non-null instance.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses
{
    internal class ExternalAccountUserAddressIMAP : Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3
    {
        private Dravodor.InternetMail.Settings.ExternalMailServerAccountSettingsIMAP _AccountSettingsIMAP;

        public Dravodor.InternetMail.Settings.ExternalMailServerAccountSettingsIMAP AccountSettingsIMAP
        {
            get
            {
                // First access creates the settings; later reads return that same object, and
                // nothing here guards against two threads racing through this check.
                if (this._AccountSettingsIMAP == null)
                {
                    this._AccountSettingsIMAP = new Dravodor.InternetMail.Settings.ExternalMailServerAccountSettingsIMAP();
                }
                return this._AccountSettingsIMAP;
            }
        }
    }
}
