/*
 * Parsed certificate. It holds the raw bytes plus the address, issuer simple name and serial
 * number read through X509Certificate2, and the file path when loaded from disk.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Text;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    class Sertificate
    {
        public string Address;
        public string Name;
        public string Id;

        public byte[] SertificateBody;
        public string FilePath;

        public Sertificate(string filePath)
        {
            byte[] cData = File.ReadAllBytes(filePath);
            _LoadFromMem(cData);
            this.FilePath = filePath;
        }

        public Sertificate(byte[] sertificateBody)
        {
            _LoadFromMem(sertificateBody);
        }

        void _LoadFromMem(byte[] sertificateBody)
        {
            this.SertificateBody = sertificateBody;

            X509Certificate2 x = new X509Certificate2(sertificateBody);
            X509Extension ext = x.Extensions["2.5.29.17"];
            if (ext == null)
            {
                throw new ApplicationException(Resource.CertificateNotContainAddress);
            }

            byte[] adExt = ext.RawData;
            Address = Encoding.UTF8.GetString(adExt, 4, adExt.Count() - 4);

            Name = x.GetNameInfo(X509NameType.SimpleName, true);

            Id = x.SerialNumber;
        }
    }
}
