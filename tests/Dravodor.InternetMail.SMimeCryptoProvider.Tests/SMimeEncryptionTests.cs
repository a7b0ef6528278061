using System;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Dravodor.InternetMail.CryptoProviders;
using Dravodor.InternetMail.SMimeCryptoProvider;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Dravodor.InternetMail.SMimeCryptoProvider.Tests
{
    public class SMimeEncryptionTests
    {
        private static X509Certificate2 _Certificate(DateTime notBefore, DateTime notAfter)
        {
            var gen = new RsaKeyPairGenerator();
            gen.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            var keys = gen.GenerateKeyPair();
            var cert = new X509V3CertificateGenerator();
            var name = new X509Name("CN=user@example.org");
            cert.SetSerialNumber(BigInteger.ValueOf(7));
            cert.SetIssuerDN(name);
            cert.SetSubjectDN(name);
            cert.SetNotBefore(notBefore);
            cert.SetNotAfter(notAfter);
            cert.SetPublicKey(keys.Public);
            return new X509Certificate2(cert.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private)).GetEncoded());
        }

        [Fact]
        public void EncryptedBodyIsBase64EnvelopeForTheRecipient()
        {
            var certificate = _Certificate(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddYears(1));
            var provider = new CryptoProviderSMimePkcs7Encryption(certificate);
            provider.Encrypt("user@example.org", "", EncryptionOptions.EncryptOnly);

            string body;
            using (var reader = new StreamReader(provider.EncryptData(new MemoryStream(Encoding.ASCII.GetBytes("Hello")), EncryptionOptions.EncryptOnly)))
            {
                body = reader.ReadToEnd();
            }

            var envelope = new EnvelopedCms();
            envelope.Decode(Convert.FromBase64String(body));
            Assert.Single(envelope.RecipientInfos);
            Assert.Equal(new[] { "Content-Transfer-Encoding: base64\r\n", "Content-Disposition: attachment; filename=\"smime.p7m\"\r\n" },
                new[] { provider.EncriptionKeyContentHeaders[1], provider.EncriptionKeyContentHeaders[2] });
        }

        [Fact]
        public void ExpiredCertificateIsRefused()
        {
            var provider = new CryptoProviderSMimePkcs7Encryption(_Certificate(DateTime.UtcNow.AddYears(-2), DateTime.UtcNow.AddYears(-1)));
            provider.Encrypt("user@example.org", "", EncryptionOptions.EncryptOnly);

            Assert.Throws<InvalidOperationException>(() => provider.EncryptData(new MemoryStream(new byte[1]), EncryptionOptions.EncryptOnly));
        }
    }
}
