using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Dravodor.InternetMail.CryptoProviders;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Mime;
using Dravodor.InternetMail.PgpCryptoProvider;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Xunit;

namespace Dravodor.InternetMail.PgpCryptoProvider.Tests
{
    public class PgpSignatureTests
    {
        // A multipart/signed message as the decryption provider reads it: body and signature parts.
        private class Part : IMimeMultiPart, IMimePart
        {
            public HeaderCollection Headers { get; } = new HeaderCollection();
            public IContentType ContentType { get; set; }
            public bool IsSigned { get; set; }
            public bool IsEncrypted { get; set; }
            public Stream Stream { get; set; }
            public IEnumerable<IMimeBasePart> MimeParts { get; set; }
        }

        private static PgpKeyRingGenerator _Keys()
        {
            var gen = new RsaKeyPairGenerator();
            gen.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(65537), new SecureRandom(), 1024, 12));
            var pair = new PgpKeyPair(PublicKeyAlgorithmTag.RsaGeneral, gen.GenerateKeyPair(), DateTime.UtcNow);
            return new PgpKeyRingGenerator(PgpSignature.DefaultCertification, pair, "user@example.org",
                SymmetricKeyAlgorithmTag.Aes256, "secret".ToCharArray(), true, null, null, new SecureRandom());
        }

        private static bool _Verify(byte[] message, Stream signature, PgpPublicKeyRingBundle bundle)
        {
            var signaturePart = new Part { IsSigned = true, ContentType = new ContentType("application/pgp-signature"), Stream = signature };
            var body = new Part { ContentType = new ContentType("text/plain"), Stream = new MemoryStream(message) };
            var signed = new Part { IsSigned = true, ContentType = new ContentType("multipart/signed"), MimeParts = new IMimeBasePart[] { body, signaturePart } };
            var provider = new CryptoProviderPGPDecryption(new MemoryStream(message), signed, bundle);
            bool valid = provider.IsSignatureValid;
            provider.Dispose();
            return valid;
        }

        // The recipient's reading of a mail: the PGP decryption provider with the public keys it holds.
        private class Factory : ICryptoProviderFactory
        {
            public PgpPublicKeyRingBundle Keys;

            public IDecryptionProvider CreateDecryptionProvider(IMimeBasePart content, Stream encodedStream)
            {
                return new CryptoProviderPGPDecryption(encodedStream, content, Keys);
            }
        }

        private static bool _Received(string mail, PgpPublicKeyRingBundle bundle)
        {
            var message = new MailMessage { CryptoProviderFactory = new Factory { Keys = bundle } };
            message.FromStream(new MemoryStream(Encoding.ASCII.GetBytes(mail)));
            Assert.True(message.CryptoInformation.Signed);
            return message.DecryptionProvider.IsSignatureValid;
        }

        [Fact]
        public void MailSignedOnSendVerifiesOnReceiptAndAnAlteredOneDoesNot()
        {
            var keys = _Keys();
            var bundle = new PgpPublicKeyRingBundle(new[] { keys.GeneratePublicKeyRing() });
            var encryption = new CryptoProviderPGPEncryption(keys.GenerateSecretKeyRing().GetSecretKey());
            encryption.Encrypt("user@example.org", "secret", EncryptionOptions.SignOnly);
            var stream = new MemoryStream();
            new MailMessage("user@example.org", "bob@example.org", "Signed", "Hello") { EncryptionProvider = encryption }.SaveTo(stream);
            string mail = Encoding.ASCII.GetString(stream.ToArray());

            Assert.Contains("protocol=\"application/pgp-signature\"", mail);
            Assert.Contains("-----BEGIN PGP SIGNATURE-----", mail);
            Assert.True(_Received(mail, bundle));
            Assert.False(_Received(mail.Replace("Hello", "HellO"), bundle));
        }

        [Fact]
        public void SignatureFromUnknownKeyIsInvalid()
        {
            var signer = _Keys();
            var other = new PgpPublicKeyRingBundle(new[] { _Keys().GeneratePublicKeyRing() });
            byte[] message = Encoding.ASCII.GetBytes("body");
            var encryption = new CryptoProviderPGPEncryption(signer.GenerateSecretKeyRing().GetSecretKey());
            encryption.Encrypt("user@example.org", "secret", EncryptionOptions.SignOnly);

            Assert.False(_Verify(message, encryption.EncryptData(new MemoryStream(message), EncryptionOptions.SignOnly), other));
        }

        [Fact]
        public void UnsignedMessageIsReportedAsNotValidlySigned()
        {
            byte[] message = Encoding.ASCII.GetBytes("body");
            var body = new Part { ContentType = new ContentType("text/plain"), Stream = new MemoryStream(message) };
            var provider = new CryptoProviderPGPDecryption(new MemoryStream(message), body, null);
            Assert.False(provider.IsSignatureValid);
            provider.Dispose();
        }

        [Fact]
        public void SigningWithoutSettingsIsRefused()
        {
            var encryption = new CryptoProviderPGPEncryption(_Keys().GenerateSecretKeyRing().GetSecretKey());
            Assert.Throws<InvalidOperationException>(() => encryption.EncryptData(new MemoryStream(new byte[1]), EncryptionOptions.SignOnly));
        }
    }
}
