/*
 * Wraps a certificate held as raw bytes plus an optional password, and derives an
 * X509Certificate2, its thumbprint and a display name from them. Setting either the bytes or the
 * password clears the stored certificate field. The getter builds a new object from the current
 * values whenever that field is null. A null or empty password selects the constructor that takes
 * no password.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IIS
{
    [Serializable()]
    public class SSLCertificateInfo
    {
        private byte[] _CertificateRaw;
        public byte[] CertificateRaw
        {
            get { return _CertificateRaw; }
            set
            {
                _CertificateRaw = value;
                _X509Certificate2 = null;
            }
        }

        private string _CertificatePassword;
        public string CertificatePassword
        {
            get { return _CertificatePassword; }
            set
            {
                _CertificatePassword = value;
                _X509Certificate2 = null;
            }
        }

        private X509Certificate2 _X509Certificate2;
        public X509Certificate2 X509Certificate2
        {
            get
            {
                if (_X509Certificate2 != null)
                {
                    return _X509Certificate2;
                }
                // Without raw bytes there is nothing to parse, so the result is null rather than
                // an exception.
                if (CertificateRaw == null)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(CertificatePassword))
                {
                    return new X509Certificate2(CertificateRaw);
                }
                return new X509Certificate2(CertificateRaw, CertificatePassword);
            }
        }

        public string CertificateHash
        {
            get
            {
                var certificate = X509Certificate2;
                if (certificate == null)
                {
                    return null;
                }
                return certificate.Thumbprint;
            }
        }

        public string FriendlyName { get; set; }

        public override string ToString()
        {
            // Parsing errors from the certificate constructors are swallowed here so that
            // producing a display string never throws. The name is taken from the explicit
            // FriendlyName first, then the certificate's own friendly name, then its simple
            // subject name.
            try
            {
                var certificate = X509Certificate2;
                if (certificate != null)
                {
                    if (!string.IsNullOrWhiteSpace(FriendlyName))
                    {
                        return FriendlyName;
                    }
                    if (!string.IsNullOrWhiteSpace(certificate.FriendlyName))
                    {
                        return certificate.FriendlyName;
                    }
                    return certificate.GetNameInfo(X509NameType.SimpleName, false);
                }
            }
            catch
            {
                // return base then
            }
            return base.ToString();
        }

        /// <summary>
        /// Exports only the public certificate, so the copy carries no private key and no password;
        /// a null argument throws.
        /// </summary>
        public static SSLCertificateInfo FromX509Certificate2(X509Certificate2 x509Certificate2)
        {
            return new SSLCertificateInfo()
            {
                CertificateRaw = x509Certificate2.Export(X509ContentType.Cert),
                FriendlyName = x509Certificate2.FriendlyName,
            };
        }
    }
}
