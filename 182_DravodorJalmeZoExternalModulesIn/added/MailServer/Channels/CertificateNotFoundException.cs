// Gap: ChannelsController._FindCertificate throws it when a channel's certificate is neither a file
// nor in the personal certificate stores; its callers catch and log it. No part holds the class.
using System;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels
{
    [Serializable]
    internal class CertificateNotFoundException : Exception
    {
        public CertificateNotFoundException(string certificateName)
            : base(string.Format("Certificate '{0}' is not found", certificateName))
        {
            CertificateName = certificateName;
        }

        public string CertificateName { get; private set; }
    }
}
