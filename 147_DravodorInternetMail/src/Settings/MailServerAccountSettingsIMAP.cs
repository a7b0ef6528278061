namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// A mail account read over IMAP: its address, server and login.
    /// </summary>
    public class MailServerAccountSettingsIMAP
    {
        private readonly ServerConnectionSettingsIMAP _IMAP = new ServerConnectionSettingsIMAP();

        public string MailAddress { get; set; }

        public ServerConnectionSettingsIMAP IMAP
        {
            get { return _IMAP; }
        }

        public string IMAPLogin { get; set; }
    }
}
