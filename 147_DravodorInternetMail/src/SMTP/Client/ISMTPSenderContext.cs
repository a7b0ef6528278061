using System;
using System.IO;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Sends one message to its recipients through a list of servers, trying them in turn.
    /// </summary>
    public interface ISMTPSenderContext
    {
        IAsyncResult BeginSend(string[] to, string from, Stream stream, ISMTPTrySendToHost[] smtpTrySendToHost, AsyncCallback callback, object state);

        SendResult[] EndSend(IAsyncResult asyncResult);
    }
}
