/*
 * Verifies and decrypts an S/MIME message part, given the raw stream of its signed content. The
 * constructor scans the part, or each child of a multipart, for a PKCS#7 signature part and a
 * pkcs7-mime or "smime.p7m" part, and copies their bytes into fields. Checking and decryption are
 * lazy. IsSignatureValid, IsDecryptedSuccessfully and DecryptedMessage run the work on first read
 * and cache the outcome in nullable flags. Decryption needs the certificate passed to the
 * three-argument constructor. The decrypted message and the content stream are disposed by this
 * object.
 */
namespace Dravodor.InternetMail.SMimeCryptoProvider {
    using System;
    using System.Security.Cryptography.Pkcs;
    using System.Security.Cryptography.X509Certificates;
    using Dravodor.InternetMail.CryptoProviders;
    using Dravodor.InternetMail.Mail;
    using Dravodor.InternetMail.Mime;
    using Dravodor.TemplateLibrary;
    using Dravodor.TemplateLibrary.IO;

    public class CryptoProviderSMimePkcs7Decryption : IDecryptionProvider, IDisposable {

        private IMimeBasePart _Part;
        private System.IO.Stream _Stream;
        private Byte[] _Signature;
        private Byte[] _EncryptedBodyBytes;
        private X509Certificate2 _Certificate;
        /// <summary>
        /// Null means not yet checked, which lets the getters run the check once and reuse the
        /// result.
        /// </summary>
        private Boolean? _IsSignatureValid = null;
        private Boolean? _IsDecryptedSuccessfully = null;
        private MailMessage _DecryptedMessage;

        /// <summary>
        /// The certificate is stored after the chained constructor has already scanned the part,
        /// which is fine because scanning does not use it.
        /// </summary>
        public CryptoProviderSMimePkcs7Decryption(System.IO.Stream stream, IMimeBasePart part, X509Certificate2 certificate) : this(stream,  part)
        {
            _Certificate = certificate;
        }

        public CryptoProviderSMimePkcs7Decryption(System.IO.Stream stream, IMimeBasePart part) {
            _Stream = stream;
            _Part = part;

            // Scanning runs here, so IsSigned and IsEncrypted are known as soon as the object
            // exists.
            _FindSignature();
        }

        private void _FindSignature() {
            // A part flagged neither signed nor encrypted is not scanned, so IsSigned, IsEncrypted
            // and both byte fields keep their defaults.
            if (_Part == null || ( !_Part.IsSigned && !_Part.IsEncrypted ) ) {
                return;
            }

            var multi = _Part as IMimeMultiPart;
            if (multi != null) {
                // Children that are not IMimePart, such as nested multiparts, are skipped; the
                // loop ends at the first child the helper reports true for.
                foreach (var mime in multi.MimeParts) {
                    var part = mime as IMimePart;
                    if (part != null) {
                        if ( _FindSignature(part)) {
                            return;
                        }                        
                    }
                }
            }
            else {
                var mime = _Part as IMimePart;
                if (mime == null) {
                    return;
                }
                _FindSignature(mime);
            }

            
        }

        /// <summary>
        /// The return value tells the caller's loop whether to stop scanning further children.
        /// </summary>
        private Boolean _FindSignature(IMimePart mime) {
            if (mime == null) {
                return false;
            }
            Boolean isSigned = false;
            if (_Part.IsSigned) {
                if (string.Compare(mime.ContentType.Type, "application/pkcs7-signature", StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(mime.ContentType.Type, "application/x-pkcs7-signature", StringComparison.OrdinalIgnoreCase) == 0) {
                    // The buffer is sized by the stream's length, and reading starts at the
                    // stream's current position.
                    _Signature = new Byte[mime.Stream.Length];
                    mime.Stream.Read(_Signature, 0, _Signature.Length);
                    isSigned = true;
                    IsSigned = true;
                }
            }
            if (_Part.IsEncrypted && string.Compare(mime.ContentType.Type, "application/pkcs7-mime", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(mime.ContentType.Name, "smime.p7m", StringComparison.OrdinalIgnoreCase) == 0) {
                _EncryptedBodyBytes = new Byte[mime.Stream.Length];
                mime.Stream.Read(_EncryptedBodyBytes, 0, _EncryptedBodyBytes.Length);
                isSigned = _Part.IsEncrypted;
                IsEncrypted = true;
            }
            return isSigned;
        }

        private void _CheckSignature() {
            //Signature is blank
            if (_Signature == null || _Signature.Length == 0) {
                _IsSignatureValid = false;
                return;
            }

            // Rewinds so the full signed content is read even if the stream was consumed before.
            if (_Stream.Position != 0) {
                _Stream.Position = 0;
            }

            var bodyBytes = new Byte[_Stream.Length];
            _Stream.Read(bodyBytes, 0, (Int32)_Stream.Length);
            // Passing true makes the signature detached: the blob carries no content, so the bytes
            // of _Stream are supplied as the content it must match.
            var cms = new SignedCms(new ContentInfo(bodyBytes), true);

            try {

                cms.Decode(_Signature);
                this.Certificates = cms.Certificates;

                // Passing false also validates the certificate chain. Any failure in decoding or
                // checking falls into the catch and marks the signature invalid.
                cms.CheckSignature(false);
                _IsSignatureValid = true;

            }
            catch {
                _IsSignatureValid = false;
            }

            // Checking the signature also runs decryption once when encrypted content was found,
            // so Certificates may afterwards hold only the decryption certificate.
            if (_EncryptedBodyBytes != null && _IsDecryptedSuccessfully == null) {
                _DecryptMessage();
            }

        }

        /// <summary>
        /// Holds the certificates embedded in the signature, or just the decryption certificate
        /// once decryption has run.
        /// </summary>
        public X509Certificate2Collection Certificates { get; private set; }

        public Boolean IsSignatureValid {
            get {
                if (_IsSignatureValid == null) {
                    _CheckSignature();
                }
                return (Boolean)_IsSignatureValid;
            }
        }

        public Boolean IsDecryptedSuccessfully {
            get {
                if ( _IsDecryptedSuccessfully == null ) {
                    _DecryptMessage();
                }
                return (Boolean)_IsDecryptedSuccessfully;
            }
        }

        public IMailMessage DecryptedMessage {
            get {
                // A failed decryption leaves this null, so each read tries decryption again.
                if (_DecryptedMessage == null ) {
                    _DecryptMessage();
                }
                return _DecryptedMessage;
            }
        }

        private void _DecryptMessage() {
            if (_EncryptedBodyBytes == null || _EncryptedBodyBytes.Length == 0) {
                _IsDecryptedSuccessfully = false;
                return;
            }

            // A part without a From header is treated as not decryptable.
            var from = _Part.Headers["From"];
            if (from == null) {
                _IsDecryptedSuccessfully = false;
                return;
            }

            MailAddressParser.ParseMailAddressToString(from, true);

            var contentInfo = new ContentInfo(_EncryptedBodyBytes);
            var encryptCms = new EnvelopedCms(contentInfo);

            try {

                if (_Certificate == null) {
                    _IsDecryptedSuccessfully = false;
                    return;
                }
                Certificates = new X509Certificate2Collection( _Certificate);

                // Decode parses the enveloped blob, and Decrypt looks in the given collection for
                // the recipient's private key.
                encryptCms.Decode(_EncryptedBodyBytes);
                encryptCms.Decrypt(Certificates);

                _DecryptedMessage = new MailMessage();

                using (var stream = TemporaryStorageService.CreateStream()) {
                    // After Decrypt, ContentInfo holds the decrypted content, which is parsed as a
                    // complete MIME message.
                    Byte[] body = encryptCms.ContentInfo.Content;
                    stream.Write(body, 0, body.Length);
                    stream.Position = 0;

                    _DecryptedMessage.FromStream(stream);
                }

                // The outer part's headers are added and then parsed again, so the message
                // properties reflect both header sets.
                _DecryptedMessage.Headers.Add(_Part.Headers);
                _DecryptedMessage.ParseHeaders();

                _IsDecryptedSuccessfully = true;

            }
            catch {
                _IsDecryptedSuccessfully = false;
                // Any failure disposes the partly built message, so DecryptedMessage returns null
                // afterwards.
                _DisposeDecryptedMessage();
            }
        }

        private void _DisposeDecryptedMessage() {
            if (_DecryptedMessage == null) {
                return;
            }
            _DecryptedMessage.Dispose();
            _DecryptedMessage = null;
        }

        /// <summary>
        /// This also closes the signed-content stream that was passed to the constructor.
        /// </summary>
        public void Dispose() {
            _DisposeDecryptedMessage();

            if (_Stream != null) {
                _Stream.Dispose();
                _Stream = null;
            }
        }

        public Boolean IsSigned { get; private set; }
        public Boolean IsEncrypted { get; private set; }
    }
}
