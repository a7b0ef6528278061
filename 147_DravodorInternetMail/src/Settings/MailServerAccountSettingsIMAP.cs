namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// A mail account read over IMAP and sent through SMTP: its address, servers and logins.
    /// </summary>
    public class MailServerAccountSettingsIMAP
    {
        private readonly ServerConnectionSettingsIMAP _IMAP = new ServerConnectionSettingsIMAP();
        private readonly ServerConnectionSettings _SMTP = new ServerConnectionSettings();

        public string MailAddress { get; set; }

        public ServerConnectionSettingsIMAP IMAP
        {
            get { return _IMAP; }
        }

        public string IMAPLogin { get; set; }

        public string IMAPPassword { get; set; }

        public ServerConnectionSettings SMTP
        {
            get { return _SMTP; }
        }

        public string SMTPLogin { get; set; }

        public string SMTPPassword { get; set; }
    }
}
