namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Carries one send of a sender context.
    /// </summary>
    public interface ISMTPSenderContextCallback
    {
        void BeginSend();
    }
}
