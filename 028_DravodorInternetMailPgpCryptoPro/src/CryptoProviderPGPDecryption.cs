/*
 * Checks a detached PGP signature on a MIME message against a supplied public key ring bundle. The
 * constructor stores the message stream, the part and the bundle, then looks for an
 * application/pgp-signature part and keeps its stream and bytes. If the part is multipart, only
 * its direct child parts are searched. Verification is lazy: the first read of IsSignatureValid
 * rewinds both streams, decodes the signature, looks up the signer's key by key ID and hashes the
 * message bytes. The result is cached in a nullable field. Dispose releases the message and
 * signature streams.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;

using Dravodor.InternetMail.CryptoProviders;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.PgpCryptoProvider
{
    public class CryptoProviderPGPDecryption : IDecryptionProvider
    {
        private IMimeBasePart _Part;
        private Stream _MessageStream;
        private Stream _SignatureStream;

        private byte[] _Signature;
        private PgpPublicKeyRingBundle _PgpPubRingCollection;

        /// <summary>
        /// Null means not yet checked; true or false caches the first verification, so later reads
        /// do not consume the streams again.
        /// </summary>
        private bool? _IsSignatureValid = null;

        #region CryptoProviderDecryption Members

        public CryptoProviderPGPDecryption(Stream messageStream, IMimeBasePart part, PgpPublicKeyRingBundle pgpPubRingCollection)
        {
            _PgpPubRingCollection = pgpPubRingCollection;
            _Part = part;
            _MessageStream = messageStream;

            // Must run after _Part is assigned, since the search reads it.
            _FindSignature();
        }

        private void _FindSignature()
        {
            // An unsigned or missing part leaves _SignatureStream null, which later makes
            // IsSignatureValid report false.
            if (_Part == null || !_Part.IsSigned)
            {
                return;
            }

            if (_Part is IMimeMultiPart)
            {
                // Only direct children that are single parts are inspected, and the first
                // signature part found ends the loop.
                foreach (IMimeBasePart p in ((IMimeMultiPart)_Part).MimeParts)
                {
                    if (p is IMimePart)
                    {
                        if (_FindSignature((IMimePart)p))
                        {
                            break;
                        }
                    }
                }
            }
            else if (_Part is IMimePart)
            {
                _FindSignature((IMimePart)_Part);
            }
        }

        private bool _FindSignature(IMimePart mime)
        {
            if (mime == null)
            {
                return false;
            }

            bool isSigned = false;

            // The content type is matched ignoring case, so "Application/PGP-Signature" also
            // matches.
            if (_Part.IsSigned && String.Compare(mime.ContentType.Type, "application/pgp-signature", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _SignatureStream = mime.Stream;

                // The buffer is sized to the whole stream length, and the read leaves the stream
                // position past its start, which _CheckSignature later rewinds.
                _Signature = new byte[mime.Stream.Length];
                mime.Stream.Read(_Signature, 0, _Signature.Length);

                isSigned = true;
            }

            return isSigned;
        }

        private void _CheckSignature()
        {
            // With no message or no signature found, the signature is reported as not valid.
            if (_MessageStream == null || _SignatureStream == null)
            {
                _IsSignatureValid = false;
                return;
            }
            // Both streams are rewound because the signature part was read in _FindSignature and
            // the message may already have been read; this requires seekable streams.
            if (_MessageStream.Position != 0)
            {
                _MessageStream.Position = 0;
            }
            if (_SignatureStream.Position != 0)
            {
                _SignatureStream.Position = 0;
            }

            _VerifySignature(_MessageStream, _SignatureStream);
        }

        private void _VerifySignature(Stream messageStream, Stream signatureStream)
        {
            // Lets the factory accept both ASCII-armored and binary signature data.
            signatureStream = PgpUtilities.GetDecoderStream(signatureStream);

            PgpObjectFactory pgpFact = new PgpObjectFactory(signatureStream);
            PgpSignatureList p3 = null;
            PgpObject pgpObject = pgpFact.NextPgpObject();
            // The signature may be wrapped in one compressed packet; that layer is unwrapped and a
            // signature list is expected inside.
            if (pgpObject is PgpCompressedData)
            {
                p3 = (PgpSignatureList)new PgpObjectFactory(((PgpCompressedData)pgpObject).GetDataStream()).NextPgpObject();
            }
            else
            {
                p3 = (PgpSignatureList)pgpObject;
            }

            // Only the first signature in the list is checked.
            PgpSignature pgpSignature = p3[0];
            PgpPublicKey pgpPubKey = _PgpPubRingCollection.GetPublicKey(pgpSignature.KeyId);
            // A key ID that is not in the bundle yields false instead of an exception.
            if (pgpPubKey == null)
            {
                _IsSignatureValid = false;
                return;
            }
            pgpSignature.InitVerify(pgpPubKey);
            int ch;
            // Every byte from the current position to the end is hashed, one byte at a time.
            while ((ch = messageStream.ReadByte()) >= 0)
            {
                pgpSignature.Update((byte)ch);
            }

            bool result = pgpSignature.Verify();
            _IsSignatureValid = result;
        }

        public bool IsSignatureValid
        {
            get
            {
                // The first access runs the verification; later accesses return the cached value.
                if (_IsSignatureValid == null)
                {
                    _CheckSignature();
                }

                return (bool)_IsSignatureValid;
            }
        }

        /// <summary>
        /// Is decrypting the mail successfully. 
        /// </summary>
        public bool IsDecryptedSuccessfully { get; private set; }

        public X509Certificate2Collection Certificates
        {
            get { return null; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (_MessageStream != null)
            {
                _MessageStream.Dispose();
                _MessageStream = null;
            }

            if (_SignatureStream != null)
            {
                _SignatureStream.Dispose();
                _SignatureStream = null;
            }
        }

        #endregion

        #region IDecryptionProvider Members

        public IMailMessage DecryptedMessage
        {
            get { return null; }
        }

        #endregion
    }
}
