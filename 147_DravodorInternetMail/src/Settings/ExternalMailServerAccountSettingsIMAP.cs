namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// An IMAP account on an outside mail server, with its password.
    /// </summary>
    public class ExternalMailServerAccountSettingsIMAP : MailServerAccountSettingsIMAP
    {
        public string IMAPPassword { get; set; }
    }
}
