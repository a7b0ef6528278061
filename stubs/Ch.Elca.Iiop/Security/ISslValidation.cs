// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the hook an application implements to check server certificates and choose a client one.
using System.Collections;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Ch.Elca.Iiop.Security.Ssl {

    public interface ISslValidation {
        void SetupOptions(IDictionary options);

        bool ValidateCertificate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors);

        X509Certificate GetCertificate(string targetHost, X509CertificateCollection localCertificates,
                                       X509Certificate remoteCertificate, string[] acceptableIssuers);
    }
}
