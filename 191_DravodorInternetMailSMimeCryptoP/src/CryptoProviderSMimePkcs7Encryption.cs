/*
 * Produces S/MIME payloads with CMS: it envelopes data for one or several recipient certificates,
 * or makes a detached PKCS#7 signature, and returns the result as base64 text in a temporary
 * stream. Encrypt must be called first. It stores the email, the certificate password and the
 * option, and builds the MIME header lines for the signature and encrypted parts. EncryptData then
 * resolves the certificate, loading it from the stream with that password if needed, and throws
 * for any certificate outside its validity window before writing the output. The Content-Type
 * properties return fixed strings, and the signed one takes a boundary in its {0} placeholder.
 */
namespace Dravodor.InternetMail.SMimeCryptoProvider {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Pkcs;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using Dravodor.InternetMail.CryptoProviders;
    using Dravodor.TemplateLibrary;
    using Dravodor.TemplateLibrary.IO;
    using System.Diagnostics.CodeAnalysis;

    public class CryptoProviderSMimePkcs7Encryption : IEncryptionProvider, IDisposable {

        private X509Certificate2 _Certificate;
        private X509Certificate2[] _Certificates;
        private Stream _CertificateStream;
        private EncryptionOptions? _EncryptionOptions;
        private String _Email;
        private String _Password;
        private List<string> _HeadersEncription;
        private List<string> _HeadersSignature;
        private string _SignedHeaders = "multipart/signed; protocol=\"application/pkcs7-signature\"; micalg=sha1; boundary=\"{0}\"";
        private string _EncrypedHeaders = "application/pkcs7-mime; name=\"smime.p7m\"";

        public CryptoProviderSMimePkcs7Encryption( X509Certificate2 certificate ) {
            _Certificate = certificate;
        }

        public CryptoProviderSMimePkcs7Encryption(Stream stream) {
            _CertificateStream = stream;
        }

        /// <summary>
        /// With a recipient array, EncryptOnly envelopes the data for all of them, and the sender
        /// certificate is used for signing and date checks.
        /// </summary>
        public CryptoProviderSMimePkcs7Encryption(X509Certificate2[] recepientsCertificates, X509Certificate2 senderCertificate) {
            _Certificates = recepientsCertificates;
            _Certificate = senderCertificate;
        }

        /// <summary>
        /// This must run before EncryptData, which throws while no option is stored. The password
        /// is used later to open a certificate supplied as a stream.
        /// </summary>
        public void Encrypt(String email, String password, EncryptionOptions encryptionOptions) {
            _Email = email;
            _Password = password;
            _EncryptionOptions = encryptionOptions;

            // The lists are rebuilt on each call, so header lines from an earlier option do not
            // carry over.
            _HeadersEncription = new List<string>();
            _HeadersSignature = new List<string>();

            if (encryptionOptions == EncryptionOptions.SignOnly || encryptionOptions == EncryptionOptions.SignAndEncrypt) {
            _HeadersSignature.Add("Content-Type: application/pkcs7-signature; name=\"smime.p7s\"\r\n" );
            _HeadersSignature.Add("Content-Transfer-Encoding: base64\r\n");
            _HeadersSignature.Add("Content-Disposition: attachment; filename=\"smime.p7s\"\r\n");
            }

            if (encryptionOptions == EncryptionOptions.EncryptOnly || encryptionOptions == EncryptionOptions.SignAndEncrypt) {

                // With SignAndEncrypt the pkcs7-mime Content-Type line is left out, and only the
                // transfer-encoding and disposition lines remain.
                if(encryptionOptions != EncryptionOptions.SignAndEncrypt) {
            _HeadersEncription.Add("Content-Type: application/pkcs7-mime; name=\"smime.p7m\"\r\n");
                }

            _HeadersEncription.Add("Content-Transfer-Encoding: base64\r\n");
            _HeadersEncription.Add("Content-Disposition: attachment; filename=\"smime.p7m\"\r\n");

            }
        }

        /// <summary>
        /// The certificate is loaded from the stream only if no certificate object was given. Then
        /// the sender certificate and each recipient certificate are date-checked, and any of these
        /// checks may throw.
        /// </summary>
        private void _CheckCertificate() {
            if (_Certificate == null) {
                if (_CertificateStream != null) {
                    var certBytes = new Byte[_CertificateStream.Length];

                    if (_CertificateStream.Position != 0) {
                        _CertificateStream.Position = 0;
                    }

                    _CertificateStream.Read(certBytes, 0, certBytes.Length);

                    // The stream must hold data that X509Certificate2 can open with the stored
                    // password, such as a PFX file; a wrong password makes the constructor throw.
                    _Certificate = new X509Certificate2(certBytes, _Password);
                    _CheckCertificateDate();
                }
            }
            else {
                _CheckCertificateDate();
            }

            if (_Certificates != null) {
                foreach (var _certificate in _Certificates) {                
                _CheckCertificateDate( _certificate );                
                }
            }
        }

        private void _CheckCertificateDate() {
            _CheckCertificateDate( _Certificate );
        }

        private void _CheckCertificateDate( X509Certificate2 certificate ) {
            if (certificate == null) {
                return;
            }

            DateTime expiryDate;
            // The date strings are formatted and parsed again with the current culture. A bound
            // whose string fails to parse is skipped without error.
            if( DateTime.TryParse( certificate.GetEffectiveDateString(), out expiryDate ) ) {
                // A current time earlier than the effective date means the certificate is not yet
                // valid, and CertificateNotStarted is thrown.
                if( DateTime.Now.CompareTo( expiryDate ) < 0 ) {
                    throw new InvalidOperationException( string.Format( Resource.CertificateNotStarted, certificate.Subject, certificate.GetEffectiveDateString() ) );
                }
            }
            if( DateTime.TryParse( certificate.GetExpirationDateString(), out expiryDate ) ) { 
                if( DateTime.Now.CompareTo( expiryDate ) > 0 ) {
                    throw new InvalidOperationException( string.Format( Resource.CertificateExpired, certificate.Subject) );
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="Steam Object is returned and hence cannot be disposed")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        public Stream EncryptData(Stream data, EncryptionOptions option ) {
            // Both the option stored by Encrypt and the option for this call must be set and not
            // None.
            if (_EncryptionOptions == null || _EncryptionOptions == Dravodor.InternetMail.CryptoProviders.EncryptionOptions.None || option == Dravodor.InternetMail.CryptoProviders.EncryptionOptions.None ) {
            throw new InvalidOperationException();
            }

            _CheckCertificate();

            // The caller owns the returned stream. On any exception it is disposed here before the
            // exception is rethrown.
            var result = MemoryOrFileTemporaryStorageService.CreateStream();
            try {
            // The whole input is read into a buffer sized by its length, starting at the stream's
            // current position.
            var bytes = new Byte[data.Length];

            data.Read(bytes, 0, bytes.Length);

            // Options other than EncryptOnly and SignOnly write nothing, so the stream comes back
            // empty.
            if ( option == EncryptionOptions.EncryptOnly ) {

                // The recipient array takes precedence over the single certificate.
                if (_Certificates != null) {
                    var bodyEncrypted = _MakeBase64Bytes(_EncryptBody(_Certificates, bytes));
                    _FillStreamWithBytes(result, bodyEncrypted);
                }
                else {
                    var bodyEncrypted = _MakeBase64Bytes( _EncryptBody(_Certificate, bytes) );
                    _FillStreamWithBytes(result, bodyEncrypted);
                }
            }

            if ( option == EncryptionOptions.SignOnly ) {
                // Signing passes true for detached mode, so the output holds only the signature
                // and not the body.
                var bodySigned = _MakeBase64Bytes( _SignBody(_Certificate, bytes, true) );
                _FillStreamWithBytes(result, bodySigned);
            }

            return result;
            }
            catch {
                result.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Clears any earlier content, writes the bytes and a trailing CRLF, then rewinds so the
        /// caller reads from the start.
        /// </summary>
        private void _FillStreamWithBytes(Stream stream, byte[] bodyToWrite) {
            stream.SetLength(0);
            stream.Write(bodyToWrite, 0, bodyToWrite.Length);
            stream.Write(new Byte[]{ 0x0D, 0x0A }, 0, 2);
            stream.Position = 0;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1")]
        private Byte[] _SignBody(X509Certificate2 certificate, byte[] body, Boolean isSignatureOnly) {
            var contentInfo = new ContentInfo(body);
            var signedCms = new SignedCms(contentInfo, isSignatureOnly);
            var signingCms = new CmsSigner(certificate);
            // ComputeSignature needs the certificate's private key to be accessible.
            signedCms.ComputeSignature(signingCms);
            
            return signedCms.Encode();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1")]
        private Byte[] _EncryptBody(X509Certificate2 certificate, Byte[] body) {
            var contentInfo = new ContentInfo(body);
            var encryptCms = new EnvelopedCms(contentInfo);
            // Only the recipient's public key is used; the content key is wrapped for this one
            // recipient.
            var recipeintCms = new CmsRecipient(certificate);

            encryptCms.Encrypt(recipeintCms);

            return encryptCms.Encode();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1")]
        private byte[] _EncryptBody(X509Certificate2[] certificates, Byte[] body) {

            var contentInfo = new ContentInfo(body);
            var encryptCms = new EnvelopedCms(contentInfo);
            var recipients = new CmsRecipientCollection();

            // Each certificate becomes a separate recipient, so the holder of any matching private
            // key can open the result.
            foreach (var _cert in certificates) {
                recipients.Add(new CmsRecipient(_cert));
            }

            encryptCms.Encrypt(recipients);

            return encryptCms.Encode();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        private Byte[] _MakeBase64Bytes(Byte[] bytesToConvert) {
            // InsertLineBreaks wraps the base64 text every 76 characters, which keeps lines within
            // MIME limits.
            var content = Convert.ToBase64String(bytesToConvert, 0, bytesToConvert.Length, Base64FormattingOptions.InsertLineBreaks);
            // Base64 text is plain ASCII, so Encoding.Default yields one byte per character.
            return Encoding.Default.GetBytes(content);
        }

        public String ContentTypeEncryptedHeaderValue {
            get {
                return this._EncrypedHeaders;
            }
        }

        public String ContentTypeSignedHeaderValue {
            get {
                return _SignedHeaders;
            }
        }

        public String[] EncriptionKeyContentHeaders {
            get {
                // Before Encrypt is called, these return empty arrays instead of null.
                return ( _HeadersEncription != null ) ? _HeadersEncription.ToArray() : new string[]{};
            }
        }

        public String[] SignatureKeyContentHeaders {
            get {
                return _HeadersSignature != null ? _HeadersSignature.ToArray() : new string[] { };
            }
        }

        public EncryptionOptions EncryptionOption {
            get {
                // None is reported until Encrypt stores an option.
                if (!_EncryptionOptions.HasValue) {
                    return EncryptionOptions.None;
                }
                return _EncryptionOptions.Value;
            }
        }

        /// <summary>
        /// Only the certificate stream is disposed here; certificate objects are not.
        /// </summary>
        public void Dispose() {
            if (_CertificateStream != null) {
                _CertificateStream.Dispose();
                _CertificateStream = null;
            }
        }
    }
}
