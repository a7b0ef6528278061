using System.Linq;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    /// <summary>
    /// Immutable snapshot of the monitoring settings; the parameterless constructor yields
    /// inactive, invalid settings.
    /// </summary>
    internal class Settings : ISettings
    {
        public Settings()
        {
        }

        public Settings(string filesLogPath, bool active, string senderAddress, string recipientAddresses, string smtpServer, int port, string password)
        {
            FilesLogPath = filesLogPath;
            Active = active;
            SenderAddress = senderAddress;
            RecipientAddresses = recipientAddresses;
            SMTPServer = smtpServer;
            Port = port;
            Password = password;
        }

        /// <summary>Returns path where logs will be saved</summary>
        public string FilesLogPath { get; private set; }

        /// <summary>Returns true if the functionality of workabling monitoring is activated</summary>
        public bool Active { get; private set; }

        /// <summary>Email address from which sending will be made</summary>
        public string SenderAddress { get; private set; }

        /// <summary>Email address where to send emails</summary>
        public string RecipientAddresses { get; private set; }

        /// <summary>SMTP server</summary>
        public string SMTPServer { get; private set; }

        /// <summary>SMTP port</summary>
        public int Port { get; private set; }

        /// <summary>Email address password from which sending will be made</summary>
        public string Password { get; private set; }

        /// <summary>
        /// Valid requires a sender, recipients, a server, a positive port and a password; Active is
        /// checked on its own.
        /// </summary>
        public bool Valid => !(string.IsNullOrEmpty(SenderAddress) || string.IsNullOrEmpty(RecipientAddresses) || string.IsNullOrEmpty(SMTPServer) || Port <= 0 || string.IsNullOrEmpty(Password));
    }
}
