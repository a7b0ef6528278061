using System.IO;
using System.Net.Security;

namespace Dravodor.InternetMail.Protocols.TCP.Node
{
    /// <summary>
    /// The TLS stream of a socket; certificate checks go to the socket's security callback.
    /// </summary>
    public class TcpNodeStream : SslStream
    {
        public TcpNodeStream(ITcpSecurityCallback securityCallback, Stream innerStream)
            : base(innerStream, true,
                (sender, certificate, chain, errors) => securityCallback.OnValidateRemoteCertificate(certificate, chain, errors),
                (sender, host, certificates, remote, issuers) => securityCallback.OnSelectLocalCertificate(host, certificates, remote, issuers))
        {
        }
    }
}
