namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// A mail account read over POP3 and sent through SMTP: its address, both servers and the logins.
    /// </summary>
    [System.Serializable]
    public class MailServerAccountSettings
    {
        private readonly ServerConnectionSettings _SMTP = new ServerConnectionSettings();
        private readonly ServerConnectionSettings _POP3 = new ServerConnectionSettings();

        public string MailAddress { get; set; }

        public ServerConnectionSettings SMTP
        {
            get { return _SMTP; }
        }

        public string SMTPLogin { get; set; }

        public string SMTPPassword { get; set; }

        public ServerConnectionSettings POP3
        {
            get { return _POP3; }
        }

        public string POP3Login { get; set; }

        public string POP3Password { get; set; }
    }
}
