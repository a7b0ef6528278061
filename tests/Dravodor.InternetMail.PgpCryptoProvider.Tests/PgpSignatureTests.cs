using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Dravodor.InternetMail.CryptoProviders;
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

        [Fact]
        public void SignatureMadeOnSendIsAcceptedOnReceiptAndRejectedForAlteredText()
        {
            var keys = _Keys();
            var bundle = new PgpPublicKeyRingBundle(new[] { keys.GeneratePublicKeyRing() });
            byte[] message = Encoding.ASCII.GetBytes("Content-Type: text/plain\r\n\r\nHello\r\n");

            var encryption = new CryptoProviderPGPEncryption(keys.GenerateSecretKeyRing().GetSecretKey());
            encryption.Encrypt("user@example.org", "secret", EncryptionOptions.SignOnly);
            byte[] signature;
            using (Stream s = encryption.EncryptData(new MemoryStream(message), EncryptionOptions.SignOnly))
            {
                signature = new byte[s.Length];
                s.Read(signature, 0, signature.Length);
            }

            Assert.StartsWith("-----BEGIN PGP SIGNATURE-----", Encoding.ASCII.GetString(signature));
            Assert.True(_Verify(message, new MemoryStream(signature), bundle));
            byte[] altered = Encoding.ASCII.GetBytes("Content-Type: text/plain\r\n\r\nHellO\r\n");
            Assert.False(_Verify(altered, new MemoryStream(signature), bundle));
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
        public void SigningWithoutSettingsIsRefused()
        {
            var encryption = new CryptoProviderPGPEncryption(_Keys().GenerateSecretKeyRing().GetSecretKey());
            Assert.Throws<InvalidOperationException>(() => encryption.EncryptData(new MemoryStream(new byte[1]), EncryptionOptions.SignOnly));
        }
    }
}
