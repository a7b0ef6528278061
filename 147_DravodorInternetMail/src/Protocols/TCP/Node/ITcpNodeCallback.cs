using System;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.InternetMail.Protocols.TCP.Node
{
    /// <summary>
    /// The events of a TCP node's sessions: opening, closing, and the TLS settings and
    /// certificate checks of a session.
    /// </summary>
    public interface ITcpNodeCallback<TSession>
    {
        /// <summary>Send and receive timeout of the session's socket.</summary>
        TimeSpan SessionTimeout { get; }

        void OnOpenSession(TSession session);

        void OnCloseSession(TSession session);

        void OnSslAuthenticate(TSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols,
            out bool mutualAuthenticationRequired, out bool checkCertificateRevocation);

        bool OnSslValidateCertificate(TSession session, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors);

        X509Certificate OnSslSelectCertificate(TSession session, string targetHost, X509CertificateCollection localCertificates,
            X509Certificate remoteCertificate, string[] acceptableIssuers);
    }
}
