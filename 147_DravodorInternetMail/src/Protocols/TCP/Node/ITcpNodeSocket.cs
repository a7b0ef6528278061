using System;

namespace Dravodor.InternetMail.Protocols.TCP.Node
{
    /// <summary>
    /// The connected socket of a session: asynchronous I/O over the raw or the TLS stream.
    /// </summary>
    public interface ITcpNodeSocket : IDisposable
    {
        IAsyncResult BeginSend(byte[] buffer, int offset, int size, AsyncCallback callback, object state);

        void EndSend(IAsyncResult asyncResult);

        IAsyncResult BeginReceive(byte[] buffer, int offset, int size, AsyncCallback callback, object state);

        int EndReceive(IAsyncResult asyncResult);

        bool IsConnected { get; }

        bool IsEncrypted { get; }
    }
}
