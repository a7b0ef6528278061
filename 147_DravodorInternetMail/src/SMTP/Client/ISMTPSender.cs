namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Sends messages to their recipients' servers.
    /// </summary>
    public interface ISMTPSender
    {
    }
}
