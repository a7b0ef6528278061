using System.IO;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.InternetMail.Protocols.TCP.Node
{
    /// <summary>
    /// The socket of a client session: it connects, and may switch to TLS.
    /// </summary>
    public interface ITcpClientSocket : ITcpNodeSocket
    {
        /// <summary>The stream the socket currently reads and writes.</summary>
        Stream SocketStream { get; }

        void Connect(ITcpSecurityCallback securityCallback, string hostname, int port);

        void AuthenticateAsClient(string targetHost, X509CertificateCollection clientCertificates, SslProtocols enabledSslProtocols, bool checkCertificateRevocation);
    }
}
