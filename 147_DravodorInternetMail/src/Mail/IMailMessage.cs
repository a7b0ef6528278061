namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// A mail message, as the crypto providers hand a decrypted one back.
    /// </summary>
    public interface IMailMessage
    {
    }
}
