namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// An account on an outside mail server: its address, its SMTP and POP3 servers and credentials.
    /// </summary>
    public class ExternalMailServerAccountSettings
    {
        private readonly ServerConnectionSettings _SMTP = new ServerConnectionSettings();
        private readonly ServerConnectionSettings _POP3 = new ServerConnectionSettings();

        public string MailAddress { get; set; }

        public ServerConnectionSettings SMTP
        {
            get { return _SMTP; }
        }

        public string SMTPPassword { get; set; }

        public ServerConnectionSettings POP3
        {
            get { return _POP3; }
        }

        public string POP3Login { get; set; }

        public string POP3Password { get; set; }
    }
}
