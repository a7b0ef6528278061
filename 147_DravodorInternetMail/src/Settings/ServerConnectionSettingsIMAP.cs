using Dravodor.InternetMail.Authentication;

namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// How to reach the IMAP server of an account.
    /// </summary>
    public class ServerConnectionSettingsIMAP
    {
        public string Address { get; set; }

        public int Port { get; set; }

        public bool UseSSLConnection { get; set; }

        public bool CheckCertificateRevocation { get; set; }

        public AuthenticationType AuthenticationType { get; set; }
    }
}
