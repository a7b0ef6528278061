using System.IO;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// The host of a sender: it supplies the callback that carries one message to one server.
    /// </summary>
    public interface ISMTPSenderSite
    {
        ISmtpClientCallback CreateSmtpSenderClientCallback(string hostname, string from, string[] to, Stream stream);
    }
}
