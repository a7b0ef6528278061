using System;
using System.IO;

namespace Dravodor.InternetMail.SMTP.Client.Queue
{
    /// <summary>
    /// The host of a send queue: it sends queued messages and is told about the ones that failed.
    /// </summary>
    public interface IQueueManagerSite
    {
        IAsyncResult BeginSendMessage(string from, string[] to, Stream stream, AsyncCallback callback, object state);

        SendResult[] EndSendMessage(IAsyncResult asyncResult);

        void SendMessageFailed(string from, SendResult[] results, Stream stream);
    }
}
