/*
 * Supplies the SMTP sender with per-connection callbacks for autodetection. The constructor stores
 * the account settings and the candidate authentication types and logins. Each
 * CreateSmtpSenderClientCallback call passes them, with the target host and message data, to a new
 * SmtpSenderClientCallback.
 */
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Settings;
using System.IO;

namespace Dravodor.InternetMail.SMTP.Client.AutodetectionSupplier
{
    internal class AutodetectSmtpSenderSite : ISMTPSenderSite
    {

        #region Class Members

        private AuthenticationType[] _AuthenticationTypes;
        private string[] _Logins;

        #endregion

        #region Class Properties

        /// <summary>
        /// Set by AutodetectSupplier after BeginSend returns. Each callback receives the value held
        /// at the moment it is created and uses it to reach the submission state object.
        /// </summary>
        public AsyncResult AsyncResult { get; set; }

        #endregion

        #region Class Constructors

        public AutodetectSmtpSenderSite(ExternalMailServerAccountSettings externalAccount, 
                            AuthenticationType[] authenticationTypes, string[] logins)
        {
            ExternalMailServerAccountSettings = externalAccount;
            _AuthenticationTypes = authenticationTypes;
            _Logins = logins;
        }

        #endregion

        #region ISMTPSenderSite Members

        public ExternalMailServerAccountSettings ExternalMailServerAccountSettings { get; set; }

        public ISmtpClientCallback CreateSmtpSenderClientCallback(
            string hostname, string from, string[] to, Stream stream)
        {
            return 
                new SmtpSenderClientCallback(
                        hostname, from, to, stream, ExternalMailServerAccountSettings, 
                        _AuthenticationTypes, _Logins, AsyncResult);
        }

        #endregion

    }
}
