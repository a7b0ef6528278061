/*
 * Chooses and builds the S/MIME or PGP provider that decrypts or verifies an incoming MIME part or
 * signs and encrypts an outgoing one. Certificates and key rings come from the acting user's
 * storage attachments, opened through EMLCryptoProvidersHelper, and a missing storage surfaces as
 * InvalidDataException. EmailAddress, and for S/MIME encryption also EmailAddresses, must be set
 * before the create methods run. The certificate bytes and the password the user types are cached
 * in the factory and reused by later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms;
using Dravodor.InternetMail.CryptoProviders;
using Dravodor.InternetMail.Mime;
using Dravodor.InternetMail.PgpCryptoProvider;
using Dravodor.InternetMail.SMimeCryptoProvider;
using Org.BouncyCastle.Bcpg.OpenPgp;
using String = System.String;


namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.CryptoProviders {
    /// <summary>
    ///     provides DecryptionProvider
    /// </summary>
    internal class CryptoProviderFactory :
        ICryptoProviderFactory {
        /// <summary>
        /// The user's own address: it names the certificate storage read for signing and for the
        /// user's own copy, and the PGP secret key is matched against it.
        /// </summary>
        public string EmailAddress { get; set; }
        /// <summary>
        /// Recipient addresses, read only when S/MIME encryption is chosen; each one names a
        /// certificate storage, so this must be non-null then.
        /// </summary>
        public string[] EmailAddresses { get; set; }

        /// <summary> Gets found password for the certificate </summary>
        public string Password {
            // Reading this may open the password dialog, and it throws OperationCanceledException
            // if the user cancels.
            get { return _PasswordForCertificate; }
        }

        /// <summary> gets if the content is somewhere S/MIME encrypted or signed </summary>
        public bool IsSMime { get; private set; }

        /// <summary> gets if the content is somewere S/MIME signed (not verified now if they all are)</summary>
        public bool IsSmimeSignature { get; private set; }

        /// <summary> gets if cotnent is somewhere S/MIME encrypted </summary>
        public bool IsSmimeEncryption { get; private set; }

        /// <summary> gets if the content is somewere S/MIME encrypted or signed and is not signed </summary>
        public bool IsSMimeEncryptionOnly {
            // True only after CreateEncryptionProvider has seen an S/MIME encrypt option and no
            // S/MIME sign option.
            get { return IsSMime && IsSmimeEncryption && !IsSmimeSignature; }
        }
        #region public methods
        /// <summary> detect need to use S/MIME provider or PGP </summary>
        /// <returns> corresponding DecryptionProvider ICryptoProvider or null if there is no crypto at all </returns>
        public IDecryptionProvider CreateDecryptionProvider(IMimeBasePart content, Stream encodedStream) {
            // Null input means no provider rather than an exception.
            if (encodedStream == null || content == null) {
                return null;
            }
            var isSMime = false;
            var isPgp = false;
            var isGnupg = false;
            string protocol;
            // A protocol parameter marks a multipart whose protocol names the signature type.
            // Without it the part's own content type decides, so only a pkcs7-mime or x-pkcs7-mime
            // part counts as S/MIME.
            content.ContentType.Parameters.TryGetValue("protocol", out protocol);
            if (protocol == null) {
                isSMime = string.Compare(content.ContentType.Type, "application/pkcs7-mime", StringComparison.OrdinalIgnoreCase) == 0 ||
                          string.Compare(content.ContentType.Type, "application/x-pkcs7-mime", StringComparison.OrdinalIgnoreCase) == 0;
            }
            else {
                isSMime = protocol.ToLower().Contains("pkcs7-signature") ||
                          protocol.ToLower().Contains("x-pkcs7-signature");
                // PGP is recognised only by a pgp-signature protocol; for example protocol
                // "application/pgp-encrypted" sets neither flag and the method returns null.
                isPgp = protocol.ToLower().Contains("pgp-signature");
                // isGnupg is set for every part that has a protocol; the loop below clears it
                // again for an S/MIME multipart that holds a pkcs7-mime child.
                isGnupg = true;
            }
            if (isSMime) {
                if (content is IMimeMultiPart) {
                    foreach (var mime in ((IMimeMultiPart)content).MimeParts) {
                        if (string.Compare(mime.ContentType.Type, "application/pkcs7-mime", StringComparison.OrdinalIgnoreCase) == 0) {
                            isGnupg = false;
                            break;
                        }
                    }
                }
                // Example: protocol "application/pkcs7-signature" over a text part and a signature
                // part keeps isGnupg true, so the provider is built without the user's
                // certificate, reading no storage and asking for no password. A bare
                // application/pkcs7-mime part, or a multipart with a pkcs7-mime child, takes the
                // path below.
                if (isGnupg) {
                    return new CryptoProviderSMimePkcs7Decryption(encodedStream, content);
                }
                // The certificate bytes are read first, so a missing storage throws
                // InvalidDataException before the password dialog can appear.
                return new CryptoProviderSMimePkcs7Decryption(
                    encodedStream,
                    content,
                    _CreateCertificate(_GetX509CertificateBytes));
            }
            // S/MIME is tested first, so a protocol matching both kinds yields the S/MIME
            // provider.
            if (isPgp) {
                // _RetrivePublicPgpStorage returns null when the storage had to be created and
                // access was denied, and that null is passed on here.
                return new CryptoProviderPGPDecryption(
                    encodedStream,
                    content,
                    _RetrivePublicPgpStorage()
                    );
            }
            return null;
        }

        /// <summary> Creates cryptographic provider for encrypting mail body </summary>
        /// <param name="encryptionOptions"> options which were set for encryption</param>
        /// <returns> encryption provider witch encrypt mail body</returns>
        public IEncryptionProvider CreateEncryptionProvider(string[] encryptionOptions) {
            var pgp = false;
            // Options are matched by case-insensitive substring; once pgp is true it stays true
            // for the rest of the loop.
            foreach (var encryptionOption in encryptionOptions) {
                if (!pgp) {
                    pgp = encryptionOption.ToLower().Contains("pgp---sign") ||
                          encryptionOption.ToLower().Contains("pgp---encrypt");
                }
                // The S/MIME flags are only raised here and never reset, so they carry over
                // between calls on the same factory. Once IsSMime is true from an earlier call,
                // options are no longer checked for S/MIME.
                if (!IsSMime) {
                    if (!IsSmimeSignature) {
                        IsSmimeSignature = encryptionOption.ToLower().Contains("s/mime---sign");
                    }
                    if (!IsSmimeEncryption) {
                        IsSmimeEncryption = encryptionOption.ToLower().Contains("s/mime---encrypt");
                    }
                }
            }
            IsSMime = IsSmimeSignature || IsSmimeEncryption;

            // When PGP and S/MIME options are both present, PGP wins and the S/MIME flags set
            // above stay as they are.
            if (pgp) {
                return new CryptoProviderPGPEncryption(_RetrivePgpSignatureSecretKey());
            }
            if (IsSMime) {
                var recipients = new List<X509Certificate2>();
                if (IsSmimeEncryption) {
                    // Each recipient's certificate is read from the storage named address +
                    // ".pfx_certificate". A missing storage throws InvalidDataException naming the
                    // address, and this method does not catch it.
                    foreach (var addr in EmailAddresses) {
                        using (var recipientCertificateStorageStream = _RetriveStorageStream(
                                EMLCryptoProvidersHelper.CertificateExtensionForSmime(addr),
                                addr
                            )) {
                            var recipcertificate = new byte[recipientCertificateStorageStream.Length];
                            // The stream is rewound so the whole storage, Length bytes, is read
                            // from the start.
                            if (recipientCertificateStorageStream.Position != 0) {
                                recipientCertificateStorageStream.Position = 0;
                            }
                            recipientCertificateStorageStream.Read(recipcertificate, 0, recipcertificate.Length);
                            try {
                                // Recipient certificates are loaded without a password. If that
                                // fails and the recipient is the user's own address, it is retried
                                // through _CreateCertificate with the password; for any other
                                // address the exception is rethrown.
                                recipients.Add(new X509Certificate2(recipcertificate));
                            }
                            catch (System.Security.Cryptography.CryptographicException) {
                                if (string.Compare(EmailAddress, addr, StringComparison.OrdinalIgnoreCase) == 0) {
                                    recipients.Add(_CreateCertificate(recipcertificate));
                                } else {
                                    throw;
                                }
                            }
                        }
                    }
                }
                // Stays null when only encryption is selected or when the user chose to go on
                // without an own certificate.
                X509Certificate2 certificate = null;
                try {
                    using (
                        var certificateStorageStream =
                            _RetriveStorageStream(
                                EMLCryptoProvidersHelper.CertificateExtensionForSmime(EmailAddress),
                                EmailAddress
                                )) {
                        var certificateBytes = new byte[certificateStorageStream.Length];
                        if (certificateStorageStream.Position != 0) {
                            certificateStorageStream.Position = 0;
                        }
                        certificateStorageStream.Read(certificateBytes, 0, certificateBytes.Length);
                        // The user's own certificate is opened with the password. It is the
                        // signer, and with encryption it is also added as a recipient, so the
                        // message is encrypted to the user's own key too.
                        var usercertificateforencryption = _CreateCertificate(certificateBytes);
                        if (IsSmimeSignature) {
                            certificate = usercertificateforencryption;
                        }
                        if (IsSmimeEncryption) {
                            recipients.Add(usercertificateforencryption);
                        }
                    }
                }
                catch (InvalidDataException ex) {
                    if (IsSmimeEncryption) {
                        if (System.Windows.Forms.MessageBox.Show(
                                Resource.NoSenderCertificate,
                                Resource.CertificateNotExist,
                                System.Windows.Forms.MessageBoxButtons.OKCancel,
                                System.Windows.Forms.MessageBoxIcon.Warning
                                )
                            != System.Windows.Forms.DialogResult.OK) {
                            return null;
                        }
                    } else {
                        throw ex;
                    }
                }

                return new CryptoProviderSMimePkcs7Encryption(recipients.ToArray(), certificate);
            }
            return null;
        }
        #endregion
        #region properties and methods to Retrieve cerfificates and other stuff
        /// <summary> gets x509 certificate which will be used for S/MIME encryption or signature </summary>
        private byte[] _GetX509CertificateBytes {
            // Read once per factory: later reads return the cached bytes even if EmailAddress has
            // changed since.
            get {
                if (_CertificateBytes != null) {
                    return _CertificateBytes;
                }
                using (
                    var certificateStorageStream =
                        _RetriveStorageStream(
                            EMLCryptoProvidersHelper.CertificateExtensionForSmime(EmailAddress),
                            EmailAddress
                            )) {
                    if (certificateStorageStream.Position != 0) {
                        certificateStorageStream.Position = 0;
                    }
                    _CertificateBytes = new byte[certificateStorageStream.Length];
                    certificateStorageStream.Read(_CertificateBytes, 0, _CertificateBytes.Length);
                }
                return _CertificateBytes;
            }
        }

        /// <summary> gets Password which was set for the x509 certificate </summary>
        private string _PasswordForCertificate {
            get {
                // The password the user entered is cached for the lifetime of the factory. An
                // empty entry, or one the certificate rejects, brings the dialog up again on the next read.
                if (String.IsNullOrEmpty(_Password)) {
                    using (var passport = new CertificatePasswordForm()) {
                        if (passport.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                            throw new OperationCanceledException(Resource.UserCanceled);
                        }
                        _Password = passport.Password;
                    }
                }
                return _Password;
            }
        }

        /// <summary> Creates the certificate with the cached password; a rejected password is dropped </summary>
        private X509Certificate2 _CreateCertificate(byte[] bytes) {
            try {
                // Reading Password here may show the dialog before the certificate is parsed.
                return new X509Certificate2(bytes, Password);
            }
            catch (System.Security.Cryptography.CryptographicException) {
                _Password = null;
                throw;
            }
        }

        /// <summary> Retrives stream for specified storage for S/MIME and PGP process </summary>
        private Stream _RetriveStorageStream(string storageName) {
            // The storage is found by its file name; an empty or unspecified OID means none exists
            // and is reported as InvalidDataException.
            DS.OID storageOID = EMLCryptoProvidersHelper.GetCertificateStorage(_Session, storageName);
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(storageOID)) {
                throw new InvalidDataException(Resource.YouHaventCertificate);
            }
            return EMLCryptoProvidersHelper.OpenStorageStream(_Session, storageOID);
        }

        /// <summary> Retrives stream for specified storage for S/MIME and PGP process </summary>
        private Stream _RetriveStorageStream(string storageName, string email) {
            // Same lookup as above, with the address put into the error text.
            DS.OID storageOID = EMLCryptoProvidersHelper.GetCertificateStorage(_Session, storageName);
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(storageOID)) {
                throw new InvalidDataException(String.Format(Resource.YouHaventCertificateFormat, email));
            }
            return EMLCryptoProvidersHelper.OpenStorageStream(_Session, storageOID);
        }

        private PgpPublicKeyRingBundle _RetrivePublicPgpStorage() {
            try {
                using (var stream = _RetriveStorageStream(EMLCryptoProvidersHelper.PGPPublicStorageStorage)) {
                    return new PgpPublicKeyRingBundle(PgpUtilities.GetDecoderStream(stream));
                }
            }
            catch (InvalidDataException) {
                // A missing public ring storage is created and then opened again by name. If
                // creating or opening it is refused with AccessDenied, null is returned and the
                // PGP provider gets no public keys.
                try {
                    EMLCryptoProvidersHelper.CreateCertificateStorage(_Session, EMLCryptoProvidersHelper.PGPPublicStorageStorage);
                    using (var stream = _RetriveStorageStream(EMLCryptoProvidersHelper.PGPPublicStorageStorage)) {
                        return new PgpPublicKeyRingBundle(PgpUtilities.GetDecoderStream(stream));
                    }

                }
                catch (AccessDenied) {
                    return null;
                }
            }
        }

        // try to find in PGP Secret key ring secret key for current mail address 
        private PgpSecretKey _RetrivePgpSignatureSecretKey() {
            // OpenStorageStream returns null for a null session, which is reported like a missing
            // storage.
            using (var stream = _RetriveStorageStream(EMLCryptoProvidersHelper.PGPSecretStorageStorage)) {
                if (stream == null) {
                    throw new InvalidDataException(Resource.YouHaventCertificate);
                }
                using (var secretKeyDataStream = PgpUtilities.GetDecoderStream(stream)) {
                    secretKeyDataStream.Position = 0;
                    try {
                        var secretKeyRings = new PgpSecretKeyRingBundle(secretKeyDataStream);
                        foreach (PgpSecretKeyRing sk in secretKeyRings.GetKeyRings()) {
                            foreach (PgpSecretKey key in sk.GetSecretKeys()) {
                                foreach (var u in key.UserIds) {
                                    // The key is matched by the whole user id or its bracketed
                                    // address, ignoring case. The first match in ring order wins.
                                    var uid = u.ToString();
                                    if (string.Equals(uid, EmailAddress, StringComparison.OrdinalIgnoreCase) ||
                                        uid.IndexOf("<" + EmailAddress + ">", StringComparison.OrdinalIgnoreCase) >= 0) {
                                        return key;
                                    }
                                }
                            }
                        }
                    }
                    catch {
                        throw;
                    }
                }
            }
            // Reached when no user id in any ring matches EmailAddress.
            throw new InvalidDataException(Resource.YouHaventCertificate);
        }

        /// <summary>
        /// Cache filled on the first read of _GetX509CertificateBytes.
        /// </summary>
        private byte[] _CertificateBytes = null;
        /// <summary>
        /// Cached password; _CreateCertificate clears it when a certificate rejects it.
        /// </summary>
        private string _Password = null;

        private ISession _Session = null;
        /// <summary>
        ///     Ctor
        /// </summary>
        /// <param name="session"> Session </param>
        public CryptoProviderFactory(ISession session) {
            _Session = session;
        }
        #endregion
    }
}
