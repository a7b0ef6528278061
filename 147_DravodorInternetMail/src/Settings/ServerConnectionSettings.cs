using Dravodor.InternetMail.Authentication;

namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// How to reach one SMTP or POP3 server of an account.
    /// </summary>
    [System.Serializable]
    public class ServerConnectionSettings
    {
        public string Address { get; set; }

        public int Port { get; set; }

        public ChannelType ChannelType { get; set; }

        public AuthenticationType AuthenticationType { get; set; }

        public bool UseIPv6 { get; set; }

        /// <summary>The certificate the connection is secured with, when one is set.</summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate ChannelCertificate { get; set; }
    }
}
