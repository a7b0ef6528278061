namespace Dravodor.InternetMail.SMTP.Server
{
    /// <summary>
    /// A session of the SMTP server, as its host sees it when checking senders and recipients.
    /// </summary>
    public interface ISMTPSession
    {
    }
}
