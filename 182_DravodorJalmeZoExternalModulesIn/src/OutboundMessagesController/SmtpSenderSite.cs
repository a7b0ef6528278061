/*
 * Hands out one SMTP client callback per outgoing message, each bound to the external account
 * settings given at construction.
 */
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.SMTP.Client;
using Dravodor.InternetMail.Settings;

using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.OutboundMessagesController
{
    class SmtpSenderSite : ISMTPSenderSite2
    {
        Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings _ExternalAccount;

        public SmtpSenderSite(ExternalMailServerAccountSettings externalAccount)
        {
            _ExternalAccount = externalAccount;
        }

        #region ISMTPSenderSite2 Members

        /// <summary>
        /// Each call builds a fresh callback, so its authentication fallback and request sequence
        /// start over for every send.
        /// </summary>
        public ISmtpClientCallback CreateSmtpSenderClientCallback(string hostname, string from, string[] to, Stream stream)
        {
            return new SmtpExternalAccountClientCallback(hostname, from, to, stream, _ExternalAccount);
        }

        public string FQDN { get; set; }
        #endregion
    }
}
