using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.InternetMail.Protocols.TCP.Node
{
    /// <summary>
    /// Certificate checks of a socket's TLS handshake.
    /// </summary>
    public interface ITcpSecurityCallback
    {
        bool OnValidateRemoteCertificate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors);

        X509Certificate OnSelectLocalCertificate(string targetHost, X509CertificateCollection localCertificates,
            X509Certificate remoteCertificate, string[] acceptableIssuers);
    }
}
