using System;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Dravodor.InternetMail.CryptoProviders;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Mime;
using Dravodor.InternetMail.SMimeCryptoProvider;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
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

        // The recipient's reading of a mail: the S/MIME decryption provider with its key for what it received.
        private class Factory : ICryptoProviderFactory
        {
            public X509Certificate2 Key;

            public IDecryptionProvider CreateDecryptionProvider(IMimeBasePart content, Stream encodedStream)
            {
                return content.IsEncrypted ? new CryptoProviderSMimePkcs7Decryption(encodedStream, content, Key) : new CryptoProviderSMimePkcs7Decryption(encodedStream, content);
            }
        }

        // A user's certificate with its private key, as 162's key manager makes it (PKCS#12).
        private static X509Certificate2 _Key(string email)
        {
            var gen = new RsaKeyPairGenerator();
            gen.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            var keys = gen.GenerateKeyPair();
            var cert = new X509V3CertificateGenerator();
            var name = new X509Name("CN=" + email);
            cert.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            cert.SetIssuerDN(name);
            cert.SetSubjectDN(name);
            cert.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cert.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cert.SetPublicKey(keys.Public);
            var store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry(email, new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private))) });
            using (var stream = new MemoryStream())
            {
                store.Save(stream, "pw".ToCharArray(), new SecureRandom());
                return new X509Certificate2(stream.ToArray(), "pw", X509KeyStorageFlags.Exportable);
            }
        }

        private static MailMessage _Receive(byte[] mail, X509Certificate2 key)
        {
            var message = new MailMessage { CryptoProviderFactory = new Factory { Key = key } };
            message.FromStream(new MemoryStream(mail));
            return message;
        }

        [Fact]
        public void SignedAndEncryptedMailIsReadByTheRecipientAndRefusedWithAnotherKey()
        {
            var sender = _Key("ann@example.org");
            var recipient = _Key("bob@example.org");
            var provider = new CryptoProviderSMimePkcs7Encryption(new[] { recipient }, sender);
            provider.Encrypt("ann@example.org", "pw", EncryptionOptions.SignAndEncrypt);
            var stream = new MemoryStream();
            new MailMessage("ann@example.org", "bob@example.org", "Secret", "Hello Bob") { EncryptionProvider = provider }.SaveTo(stream);
            byte[] mail = stream.ToArray();
            Assert.DoesNotContain("Hello Bob", Encoding.ASCII.GetString(mail));

            // The recipient decrypts the mail and checks the signature of what it held, as 162 does on opening it.
            var received = _Receive(mail, recipient);
            Assert.True(received.CryptoInformation.Crypted);
            Assert.True(received.DecryptionProvider.IsDecryptedSuccessfully);
            var decrypted = (MailMessage)received.DecryptionProvider.DecryptedMessage;
            Assert.Equal("Secret", decrypted.Subject);
            Assert.True(decrypted.CryptoInformation.Signed);
            decrypted.CryptoProviderFactory = new Factory();
            decrypted.CryptoInformation.OriginalMessage.Position = 0;
            decrypted.FromStream(decrypted.CryptoInformation.OriginalMessage);
            Assert.Equal("Hello Bob", decrypted.Body.TrimEnd());
            // The signature counts as valid once the recipient trusts the sender's certificate (the chain is checked).
            Assert.False(decrypted.DecryptionProvider.IsSignatureValid);
            var trusted = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            trusted.Open(OpenFlags.ReadWrite);
            var senderCertificate = new X509Certificate2(sender.RawData);
            trusted.Add(senderCertificate);
            try
            {
                decrypted.CryptoInformation.OriginalMessage.Position = 0;
                decrypted.FromStream(decrypted.CryptoInformation.OriginalMessage);
                Assert.True(decrypted.DecryptionProvider.IsSignatureValid);
            }
            finally
            {
                trusted.Remove(senderCertificate);
                trusted.Close();
            }

            Assert.False(_Receive(mail, _Key("eve@example.org")).DecryptionProvider.IsDecryptedSuccessfully);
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
