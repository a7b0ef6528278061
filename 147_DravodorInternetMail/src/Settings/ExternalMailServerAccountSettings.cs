namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// An account on an outside mail server, with its SMTP and POP3 passwords.
    /// </summary>
    public class ExternalMailServerAccountSettings : MailServerAccountSettings
    {
        public string SMTPPassword { get; set; }

        public string POP3Password { get; set; }
    }
}
