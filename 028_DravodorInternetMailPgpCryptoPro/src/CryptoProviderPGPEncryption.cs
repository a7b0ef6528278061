/*
 * Produces a detached, ASCII-armored PGP signature over a message body, using a secret key given
 * at construction. Encrypt only records the email, passphrase and options, and it must run before
 * EncryptData, which throws InvalidOperationException otherwise. With SignOnly, EncryptData signs
 * the input using SHA-256 into a temporary stream and returns that stream rewound. Any other
 * option returns null. The header properties supply the multipart/signed content type and the
 * signature part header.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;

using Dravodor.InternetMail.CryptoProviders;
using Dravodor.InternetMail.Mime;

using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.InternetMail.PgpCryptoProvider
{
    public class CryptoProviderPGPEncryption : IEncryptionProvider
    {
        private PgpSecretKey _SecretKey;
        /// <summary>
        /// Nullable so that the state before Encrypt can be told apart from EncryptionOptions.None.
        /// </summary>
        private EncryptionOptions? _EncryptionOptions;

        private string _Email;
        private string _Password;

        #region CryptoProviderEncryption Members

        public CryptoProviderPGPEncryption(PgpSecretKey secretKey)
        {
            _SecretKey = secretKey;
        }

        public void Encrypt(string email, string password, EncryptionOptions encryptionOptions)
        {
            _Email = email;
            _Password = password;
            _EncryptionOptions = encryptionOptions;
        }

        public Stream EncryptData(Stream dataToSign, EncryptionOptions option)
        {
            // Checks the values stored by Encrypt, while the option parameter alone decides what
            // is produced.
            if (String.IsNullOrEmpty(_Email) || _Password == null || !_EncryptionOptions.HasValue || _EncryptionOptions.Value == EncryptionOptions.None)
            {
                throw new InvalidOperationException();
            }

            if (option == EncryptionOptions.SignOnly)
            {
                TemporaryStorageService stream = MemoryOrFileTemporaryStorageService.CreateStream();

                // On failure the temporary stream is disposed before rethrowing; on success the
                // caller owns it.
                try
                {
                    _GenerateSignature(dataToSign, _SecretKey, stream);
                }
                catch
                {
                    stream.Dispose();
                    throw;
                }

                // Rewound so that the caller reads the signature from its start.
                stream.Position = 0;

                return stream;
            }

            return null;
        }

        private void _GenerateSignature(Stream bodyToSign, PgpSecretKey pgpSec, Stream outputStreamSignature)
        {
            // The passphrase unlocks the private key; if extraction throws, the exception passes
            // out through EncryptData.
            PgpPrivateKey pgpPrivKey = pgpSec.ExtractPrivateKey(_Password.ToCharArray());
            // SHA-256 matches the micalg=pgp-sha256 parameter in ContentTypeSignedHeaderValue.
            PgpSignatureGenerator sGen = new PgpSignatureGenerator(pgpSec.PublicKey.Algorithm, HashAlgorithmTag.Sha256);

            // BinaryDocument hashes the bytes exactly as given, with no line-ending normalization,
            // so the verifier must hash the same bytes.
            sGen.InitSign(PgpSignature.BinaryDocument, pgpPrivKey);

            ArmoredOutputStream armoredStream = new ArmoredOutputStream(outputStreamSignature);
            try
            {
                BcpgOutputStream bOut = new BcpgOutputStream(armoredStream);
                int ch;

                while ((ch = bodyToSign.ReadByte()) >= 0)
                {
                    sGen.Update((byte)ch);
                }

                sGen.Generate().Encode(bOut);
            }
            finally
            {
                // Closing finishes the armored output, so the signature is complete even when
                // generation throws part way.
                armoredStream.Close();
            }
        }

        public EncryptionOptions EncryptionOption
        {
            // Casting the nullable field throws InvalidOperationException if this is read before
            // Encrypt.
            get { return (EncryptionOptions)_EncryptionOptions; }
        }

        public string ContentTypeEncryptedHeaderValue
        {
            get { throw new NotSupportedException(); }
        }

        public string ContentTypeSignedHeaderValue
        {
            // The {0} placeholder is left for the MIME boundary string.
            get { return "multipart/signed; protocol=\"application/pgp-signature\"; micalg=pgp-sha256; boundary=\"{0}\""; }
        }

        public string[] SignatureKeyContentHeaders
        {
            get { return new string[] { "Content-Type: application/pgp-signature; name=\"fosspgpsignature.txt\"\r\n" }; }
        }

        public string[] EncriptionKeyContentHeaders
        {
            get { throw new NotSupportedException(); }
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
