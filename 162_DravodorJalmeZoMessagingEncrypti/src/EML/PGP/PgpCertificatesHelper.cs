/*
 * Keeps the user's PGP secret and public key rings in memory and lets a settings form list,
 * create, delete, import and export keys, then write both rings back to session storage. Each
 * BouncyCastle bundle is parsed once from its storage and held in a field; every change replaces
 * that field with a new bundle from the library's Add/Remove calls. Nothing reaches storage until
 * SaveSettings writes both bundles back. After each change the display list is rebuilt as "Public
 * key:" / "Private key:" strings, and delete and export later parse those same strings back into a
 * user ID and key ID. Matching by e-mail compares addresses taken from between angle brackets,
 * ignoring case.
 */
using System.Collections.Generic;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.CryptoProviders;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.TemplateLibrary;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DS;


namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.PGP
{
    /// <summary>
    /// Class that helps to manage PGP certificates.	
    /// </summary>
    internal class PgpCertificatesHelper : IEncryptionSignatureCryptoProviderSettings
    {
        #region private Vars

        /// <summary>
        /// In-memory secret bundle; stays null if parsing the stored data failed, and is replaced,
        /// not mutated, by every add or remove.
        /// </summary>
        private PgpSecretKeyRingBundle _SecretKeyRingBundle;
        /// <summary>
        /// In-memory public bundle, with the same null and replace rules as the secret bundle.
        /// </summary>
        private PgpPublicKeyRingBundle _PublicKeyRingBundle;
        private ApplicationServer.ISession _Session;
        private OID _PrivateStorageOIDInternal;//secret storage cached oid
        private OID _PublicStorageOIDInternal;//publici storage cached oid
        /// <summary>
        /// Display strings, one per user ID per key, in the format that _DetectUserIDAndKeyID
        /// parses back.
        /// </summary>
        private List<string> _Certificates;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of PgpCertificatesHelper
        /// </summary>
        /// <param name="session">ISession</param>
        public PgpCertificatesHelper(ApplicationServer.ISession session)
        {
            // The session must be set before the list is loaded, because the storage OID getters
            // and stream helpers use it.
            _Session = session;
            // With a null site, a load error at construction only shows the error dialog and
            // disables no buttons.
            _LoadCertificatesList(null);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Load certificates from Secret and Public storages.
        /// </summary>
        /// <param name="certificateSite">Instance to work and manage form actions.</param>
        private void _LoadCertificates(ICertificateSite certificateSite)
        {
            // Each bundle is parsed only once; later calls reuse the cached bundle until a field
            // is null again.
            if (_SecretKeyRingBundle == null)
            {
                // The storage content is first copied into a temporary stream, so the storage
                // stream is already closed while parsing runs.
                using (Stream stream = _OpenStorageInternal(_PrivateStorageOID))
                using (Stream decoderStream = _GetDecoderStreamInternal(stream))
                {
                    try
                    {
                        // GetDecoderStream accepts both ASCII-armored and binary input, so the
                        // bundle can be read whichever form was stored.
                        _SecretKeyRingBundle = new PgpSecretKeyRingBundle(decoderStream);
                    }
                    catch (Exception ex)
                    {
                        // On a parse failure the field stays null; the dialog reports it and the
                        // site's buttons are disabled so no edit runs on a missing bundle.
                        ExceptionForm.ShowException(Resource.StoragePgpException, ex.ToString(), "JalmeZo");
                        if (certificateSite != null)
                            certificateSite.DisableAllButtons = true;
                    }
                }
            }

            // Loaded separately, so a damaged secret storage does not stop the public ring from
            // loading, and the reverse.
            if (_PublicKeyRingBundle == null)
            {
                using (Stream stream = _OpenStorageInternal(_PublicStorageOID))
                using (Stream decoderStream = _GetDecoderStreamInternal(stream))
                {
                    try
                    {
                        _PublicKeyRingBundle = new PgpPublicKeyRingBundle(decoderStream);
                    }
                    catch (Exception ex)
                    {
                        ExceptionForm.ShowException(Resource.StoragePgpException, ex.ToString(), "JalmeZo");
                        if (certificateSite != null)
                            certificateSite.DisableAllButtons = true;
                    }
                }
            }
        }

        /// <summary>
		/// Load certificate list from Secret and Public storages.
		/// </summary>
        /// <param name="certificateSite">Instance to work and manage form actions.</param>
		private void _LoadCertificatesList(ICertificateSite certificateSite)
		{
			// The list object is reused, not replaced, so a reference taken earlier sees the
			// refreshed content; the Certificates getter hands out copies anyway.
			if (_Certificates == null)
			{
				_Certificates = new List<string>();
			}
			else
			{
				_Certificates.Clear();
			}

            // Only a missing bundle triggers a reload, so in-memory edits not yet saved are kept
            // when the list is rebuilt.
            if (_SecretKeyRingBundle == null || _PublicKeyRingBundle == null)
            {
                _LoadCertificates(certificateSite);
            }

            // Public entries are listed before private ones; a bundle that failed to load adds
            // nothing.
            if (_PublicKeyRingBundle != null)
            foreach (PgpPublicKeyRing ring in _PublicKeyRingBundle.GetKeyRings())
            {
                foreach (PgpPublicKey publicKey in ring.GetPublicKeys())
                {
                    foreach (object userID in publicKey.GetUserIds())
                    {
                        _Certificates.Add(string.Format("Public key: userID: {0}; keyID: {1}", userID, publicKey.KeyId));
                    }
                }
            }

            // A key pair created or imported here shows up twice, once as a public entry and once
            // as a private entry.
            if (_SecretKeyRingBundle != null)
            foreach (PgpSecretKeyRing ring in _SecretKeyRingBundle.GetKeyRings())
            {
                foreach (PgpSecretKey secretKey in ring.GetSecretKeys())
                {
                    foreach (string userID in secretKey.UserIds)
                    {
                        // Uses the same layout as the public entry apart from the prefix, which
                        // delete and export test to choose the bundle.
                        _Certificates.Add(string.Format("Private key: userID: {0}; keyID: {1}", userID, secretKey.KeyId));
                    }
                }
            }
		}

        /// <summary>
        /// Copies the content of a storage into a temporary stream.
        /// </summary>
        /// <param name="storageOID">Target OID storage.</param>
        /// <returns>Stream with the storage content.</returns>
        private Stream _OpenStorageInternal(OID storageOID)
        {
            // Returns a temporary copy that the caller owns and disposes; the storage stream
            // itself is closed at the end of the using block.
            TemporaryStorageService stream = TemporaryStorageService.CreateStream();

            // Rewinds before copying so the whole storage content is read whatever position the
            // stream was left at.
            using (Stream internalStream = EMLCryptoProvidersHelper.OpenStorageStream(_Session, storageOID))
            {
                internalStream.Position = 0;
                StreamCopy.Copy(internalStream, stream);
            }

            // Rewound so the decoder starts at the first byte of the copy.
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Writes storage content.
        /// </summary>
        /// <param name="storageOID">Target OID storage.</param>
        /// <param name="stream">Written stream</param>

        private void _WriteStorageInternal(OID storageOID, Stream stream)
        {
            using (Stream storStream = EMLCryptoProvidersHelper.OpenStorageStream(_Session, storageOID))
            {
                storStream.SetLength(0);
                stream.Position = 0;
                StreamCopy.Copy(stream, storStream);
            }
        }


        /// <summary>
        /// Writes secret storage content.
        /// </summary>
        private void _WriteSecretStorage()
        {
            // Overwrites the secret storage with the current in-memory bundle.
            using (Stream stream = EMLCryptoProvidersHelper.OpenStorageStream(_Session, _PrivateStorageOID))
            {
                // Truncating first stops bytes of an older, longer content from staying after the
                // new data.
                stream.SetLength(0);
                // GetEncoded yields binary (unarmored) data; the loader reads it back through the
                // decoder stream.
                byte[] encoded = _SecretKeyRingBundle.GetEncoded();
                stream.Write(encoded, 0, encoded.Length);
                stream.Flush();
            }
        }

        /// <summary>
        /// Writes public storage content.
        /// </summary>
        private void _WritePublicStorage()
        {
            // Does the same for the public bundle as the secret writer does: truncate, write the
            // binary encoding, flush.
            using (Stream stream = EMLCryptoProvidersHelper.OpenStorageStream(_Session, _PublicStorageOID))
            {
                stream.SetLength(0);
                byte[] encoded = _PublicKeyRingBundle.GetEncoded();
                stream.Write(encoded, 0, encoded.Length);
                stream.Flush();
            }
        }

        /// <summary>
        /// Opens stream for decoding.
        /// </summary>
        /// <param name="stream">Decoded stream.</param>
        /// <returns>Decoded stream.</returns>
        private Stream _GetDecoderStreamInternal(Stream stream)
        {
            // Wraps the stream so armored text is de-armored and binary data passes through
            // unchanged.
            return PgpUtilities.GetDecoderStream(stream);
        }
        #endregion

        #region IEncryptionSignatureCryptoProviderSettings Members


        /// <summary>
        /// Create a new PGP certificate by the user email.
        /// </summary>
        /// <param name="email">User email.</param>
        /// <param name="passwordSite">Instance to work and manage form actions.</param>
        public void CreateCertificate(string email, ICertificateSite passwordSite)
        {
            // The password is read from the site once, before any key work starts.
            string pass = passwordSite != null ? passwordSite.GetPasswordForCertificate : null;

            // A missing site, a null password or an empty e-mail makes the call a silent no-op.
            if (passwordSite == null || pass == null || string.IsNullOrEmpty(email))
            {
                return;
            }

            PgpSecretKeyRing secretKeyRing = null; // it's a PGP secret key - use the same for public
            bool deletePublicKey = false;

            try
            {
                bool deleted;
                // Asks before replacing an existing private key for the same address; if the user
                // declines, nothing is generated or changed.
                if (!_FindSecretKeyInStorageAndDelete(email, out deleted, out deletePublicKey, passwordSite))
                    return;
                // Key generation (RSA-3072) can take noticeable time and runs on the calling
                // thread.
                secretKeyRing = _CreatePGPCertificate(email, pass.ToCharArray());
                // AddSecretKeyRing returns a new bundle, so the field must be reassigned for the
                // change to count.
                _SecretKeyRingBundle = PgpSecretKeyRingBundle.AddSecretKeyRing(_SecretKeyRingBundle, secretKeyRing);
                // True only when a secret key for this address was just removed; its public ring
                // is then removed as well.
                if (deletePublicKey)
                {
                    // This overload looks up rings by user ID string, so it matches user IDs equal
                    // to the bare e-mail, not "Name <e-mail>" forms.
                    foreach (var p in _PublicKeyRingBundle.GetKeyRings(email))
                    {
                        var pk = p as PgpPublicKeyRing;
                        if (p != null)
                        {
                            if (!_PublicKeyRingBundle.Contains(pk.GetPublicKey().KeyId))
                                break;
                            _PublicKeyRingBundle = PgpPublicKeyRingBundle.RemovePublicKeyRing(_PublicKeyRingBundle, pk);
                            break;
                        }
                    }
                }
                // Removes at most one more stored public ring whose bracketed address matches, so
                // the new public key does not sit beside an old one for the same address.
                _FindPublicKeyInStorageAndDelete(email, passwordSite);
                // The public ring is rebuilt from the new secret ring's encoded public key, so
                // both bundles hold the same key ID.
                _PublicKeyRingBundle = PgpPublicKeyRingBundle.AddPublicKeyRing(_PublicKeyRingBundle, new PgpPublicKeyRing(secretKeyRing.GetPublicKey().GetEncoded()));
                // Refreshes the list only on success; on an exception the bundles keep whatever
                // changes were already applied.
                _LoadCertificatesList(passwordSite);
            }
            catch (Exception ex)
            {
                // Any failure, including a null bundle left by a failed load, is reported in the
                // error dialog and not rethrown.
                ExceptionForm.ShowException(ex, "JalmeZo");
            }
        }


        /// <summary>
        /// Find a public key in the storage and delete it
        /// </summary>
        /// <param name="email">The email</param>
        /// <param name="passwordSite">The password</param>
        /// <returns>True if succeed</returns>
        private bool _FindPublicKeyInStorageAndDelete(string email, ICertificateSite passwordSite)
        {
            bool isFound = false;
            // Walks every user ID of every key and removes the first ring whose address matches;
            // the flag then breaks out of all three loops.
            foreach (PgpPublicKeyRing ring in _PublicKeyRingBundle.GetKeyRings())
            {
                foreach (PgpPublicKey publicKey in ring.GetPublicKeys())
                {
                    foreach (object o in publicKey.GetUserIds())
                    {
                        string userID = o.ToString();
                        if (userID.Contains('<') && userID.Contains('>'))
                        {
                            userID = _MakeCleanAddress(userID, 0);
                        }

                        if (String.Compare(userID, email, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // The whole ring is removed, including any subkeys, not only the key
                            // that matched.
                            _PublicKeyRingBundle = PgpPublicKeyRingBundle.RemovePublicKeyRing(_PublicKeyRingBundle, ring);
                            isFound = true;
                            break;
                        }
                    }
                    if (isFound)
                        break;
                }
                if (isFound)
                    break;
            }
            // Returns true in every case, whether or not a ring was found.
            return true;
        }

        /// <summary>
        /// Find a secret key in the storage and delete it
        /// </summary>
        /// <param name="email">The email</param>
        /// <param name="deleted">Out deleted</param>
        /// <param name="deletePublicKey">Out deletePublicKey</param>
        /// <returns>boolean if succeed</returns>
        bool _FindSecretKeyInStorageAndDelete(string email, out bool deleted, out bool deletePublicKey, ICertificateSite passwordSite)
        {
            // Both out values are always set together, so after the call they are equal.
            deleted = false;
            deletePublicKey = false;
            // Scans the secret rings the same way the public search scans its rings, stopping at
            // the first address match.
            foreach (PgpSecretKeyRing ring in _SecretKeyRingBundle.GetKeyRings())
            {
                foreach (PgpSecretKey secretKey in ring.GetSecretKeys())
                {
                    foreach (object o in secretKey.UserIds)
                    {
                        string userID = o.ToString();
                        if (userID.Contains('<') && userID.Contains('>'))
                        {
                            userID = _MakeCleanAddress(userID, 0);
                        }

                        if (String.Compare(userID, email, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // The user is asked through the site; a refusal returns false before
                            // anything is removed, and callers then abandon the operation.
                            if (!passwordSite.DeleteExistingKey(string.Format(Resource.KeyExistanceWarningEmail, Resource.Private, email)))
                                return false;
                            // The matched ring goes from memory only; storage changes when
                            // SaveSettings runs.
                            _SecretKeyRingBundle = PgpSecretKeyRingBundle.RemoveSecretKeyRing(_SecretKeyRingBundle, ring);
                            deleted = true;
                            deletePublicKey = true;
                            break;
                        }
                    }
                    if (deleted == true)
                        break;
                }
                if (deleted == true)
                    break;
            }
            // Also true when no key matched, so true means "go on", not "found".
            return true;
        }

        /// <summary>
        /// Checks that the certificate have the same username as the given email
        /// </summary>
        /// <param name="id">The keyRing username </param>
        /// <param name="startIndex"> starting index of '<' character </param>
        /// <returns>The clean email</returns>
        private string _MakeCleanAddress(string id, int startIndex)
        {
            startIndex = id.IndexOf('<', startIndex);
            // If another '<' follows, it recurses from one past the current one, so for "A <b>
            // <c@d>" the result is "c@d", taken from the last bracket pair.
            if (id.IndexOf('<', startIndex + 1) != -1)
            {
                startIndex++;
                return _MakeCleanAddress(id, startIndex);
            }
            // The search starts at the chosen '<', so a '>' earlier in the string is ignored.
            int endIndex = id.IndexOf('>', startIndex);
            // Length is endIndex - startIndex - 1, which removes both brackets; "<>" gives an
            // empty string.
            id = id.Substring(startIndex + 1, endIndex - startIndex - 1);
            return id;
        }


        /// <summary>
        /// Performs creating a PGP certificate knowing immediatelly an e-mail and a password.
        /// </summary>
        /// <param name="email">The e-mail for the user.</param>
        /// <param name="pass">The password for the User.</param>
        /// <returns>The created certificate.</returns>
        private PgpSecretKeyRing _CreatePGPCertificate(string email, char[] pass)
        {
            // The generated secret key is the primary key of the ring, carries the given identity
            // as its only user ID and is self-certified.
            PgpSecretKey keyPair = _CreateKeyPair(email, pass);

            // Round-trips through the encoding to build a ring that holds that one key.
            return new PgpSecretKeyRing(keyPair.GetEncoded());
        }

        /// <summary>
        /// Performs creating of the key pair
        /// </summary>
        /// <param name="identity">The email of user.</param>
        /// <param name="passPhrase">The password of the user.</param>
        /// <returns></returns>
        private PgpSecretKey _CreateKeyPair(string identity, char[] passPhrase)
        {
            // RSA is used for both signing and encryption, as the RsaGeneral tag below declares.
            Org.BouncyCastle.Crypto.IAsymmetricCipherKeyPairGenerator kpg = Org.BouncyCastle.Security.GeneratorUtilities.GetKeyPairGenerator("RSA");
            // Public exponent 65537, a 3072-bit modulus and prime certainty 25, with a fresh
            // SecureRandom as the entropy source.
            kpg.Init(new RsaKeyGenerationParameters(Org.BouncyCastle.Math.BigInteger.ValueOf(65537), new SecureRandom(), 3072, 25));

            var kp = kpg.GenerateKeyPair();
            // The private part is encrypted under the passphrase with AES-256; the creation time
            // is UTC now and no extra signature subpackets are added.
            return new PgpSecretKey(16, PublicKeyAlgorithmTag.RsaGeneral, kp.Public, kp.Private, DateTime.UtcNow, identity, SymmetricKeyAlgorithmTag.Aes256, passPhrase, null, null, new SecureRandom());
        }

        /// <summary>
        /// Extracts userID and keyID from combination string
        /// </summary>
        /// <param name="item">Given string</param>
        /// <param name="keyID">Out keyId </param>
        /// <param name="userID">Out userId </param>
        private void _DetectUserIDAndKeyID(string item, out string keyID, out string userID)
        {
            // Both outputs are empty for a null or empty item, which ExportCertificate checks for
            // userID.
            userID = keyID = string.Empty;

            if (string.IsNullOrEmpty(item))
            {
                return;
            }

            int startIndex = item.IndexOf("userID: ");
            // The first ';' ends the user ID, so a user ID that itself contains ';' is cut short.
            int length = item.IndexOf(";") - startIndex - "userID: ".Length;

            userID = item.Substring(startIndex + "userID: ".Length, length);

            // The key ID runs from after "keyID: " to the end of the string.
            startIndex = item.IndexOf("keyID: ");
            length = item.Length - startIndex - "keyID: ".Length;

            // The key ID stays text and is later compared against KeyId.ToString(), so it must be
            // in the same signed decimal form.
            keyID = item.Substring(startIndex + "keyID: ".Length, length);
        }


        /// <summary>
        /// Deletes PGP certificate by the user email.
        /// </summary>
        /// <param name="email">User email.</param>
        /// <param name="passwordSite">Instance to work and manage form actions.</param>
        public void DeleteCertificate(string email, ICertificateSite passwordSite)
        {
            if (string.IsNullOrEmpty(email))
            {
                return;
            }

            string keyID, userID;

            // Despite its name, the parameter holds a whole list entry; its prefix picks which
            // bundle to search.
            bool isItPublicKey = email.ToLower().Contains("public key:");
            // Splits the entry into the user ID and key ID that must both match before anything is
            // removed.
            _DetectUserIDAndKeyID(email, out keyID, out userID);

            try
            {
                //secret key
                if (!isItPublicKey)
                {
                    bool isDeleted = false;
                    // Removes the first secret ring that has a key whose address and key ID both
                    // equal the parsed values; the public half stays in the public bundle.
                    foreach (PgpSecretKeyRing ring in _SecretKeyRingBundle.GetKeyRings())
                    {
                        foreach (PgpSecretKey secretKey in ring.GetSecretKeys())
                        {
                            foreach (string tuserID in secretKey.UserIds)
                            {
                                string thisuserID = tuserID;
                                if (thisuserID.Contains('<') && thisuserID.Contains('>'))
                                {
                                    thisuserID = _MakeCleanAddress(thisuserID, 0);
                                }

                                // The parsed user ID is cleaned the same way as the stored one, so
                                // both sides are compared as bare addresses.
                                string cUserID = userID;
                                if (cUserID.Contains('<') && cUserID.Contains('>'))
                                {
                                    cUserID = _MakeCleanAddress(cUserID, 0);
                                }

                                // Requiring the key ID as well keeps other keys that share the
                                // same address.
                                if (String.Compare(thisuserID, cUserID, StringComparison.OrdinalIgnoreCase) == 0
                                    && secretKey.KeyId.ToString() == keyID)
                                {
                                    // The whole ring is removed, even if the matching key is a
                                    // subkey inside it.
                                    _SecretKeyRingBundle = PgpSecretKeyRingBundle.RemoveSecretKeyRing(_SecretKeyRingBundle, ring);
                                    isDeleted = true;
                                    break;
                                }
                            }
                            if (isDeleted)
                                break;
                        }
                        if (isDeleted)
                            break;
                    }
                }

                //public key
                if (isItPublicKey)
                {
                    bool isDeleted = false;
                    // Applies the same matching to the public bundle; the secret key for the same
                    // pair is left untouched.
                    foreach (PgpPublicKeyRing ring in _PublicKeyRingBundle.GetKeyRings())
                    {
                        foreach (PgpPublicKey publicKey in ring.GetPublicKeys())
                        {
                            foreach (object okeyuserID in publicKey.GetUserIds())
                            {
                                string thisKeyID = okeyuserID.ToString();
                                if (thisKeyID.Contains('<') && thisKeyID.Contains('>'))
                                {
                                    thisKeyID = _MakeCleanAddress(thisKeyID, 0);
                                }

                                string cUserID = userID;
                                if (cUserID.Contains('<') && cUserID.Contains('>'))
                                {
                                    cUserID = _MakeCleanAddress(cUserID, 0);
                                }

                                // Both the cleaned address and the decimal key ID must match.
                                if (String.Compare(thisKeyID, cUserID, StringComparison.OrdinalIgnoreCase) == 0
                                    && publicKey.KeyId.ToString() == keyID)
                                {
                                    _PublicKeyRingBundle = PgpPublicKeyRingBundle.RemovePublicKeyRing(_PublicKeyRingBundle, ring);
                                    isDeleted = true;
                                    break;
                                }
                            }
                            if (isDeleted)
                                break;
                        }
                        if (isDeleted)
                            break;
                    }
                }
                // The list is rebuilt even if nothing matched, so the display always reflects the
                // bundles.
                _LoadCertificatesList(passwordSite);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, "JalmeZo");
            }
        }

        /// <summary>
        /// Import private PGP key from the file
        /// </summary>
        /// <param name="filePath">Path to the file with key.</param>
        /// <param name="publicKey">Public key with the default ID</param>
        /// <param name="deletePublicKey">Indicates whether it is needed to delete public key with the default ID from storage.</param>
        /// <param name="userIDToDelete">User ID of secret key contained in the file</param>
        /// <param name="passwordSite">Instance to work and manage form actions.</param>
        /// <returns>True if succeeded</returns>
        private bool _ImportPrivateKey(string filePath, out PgpPublicKeyRing publicKey, out bool deletePublicKey, out string userIDToDelete, ICertificateSite passwordSite)
        {
            deletePublicKey = false;
            userIDToDelete = string.Empty;
            publicKey = null;

            // Opened read-only; the file is read again by _ImportPublicKey if this attempt throws.
            using (FileStream filest = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                if (filest.Position != 0) filest.Position = 0;
                using (Stream stream = _GetDecoderStreamInternal(filest))
                {
                    // Throws if the file does not hold a secret key ring, for example a
                    // public-only file; ImportCertificate catches that and falls back to a public
                    // import.
                    PgpSecretKeyRing keyRing = new PgpSecretKeyRing(stream);
                    bool deleted = false;
                    // Only the user IDs of the ring's primary secret key are checked for
                    // conflicts.
                    foreach (string creds in keyRing.GetSecretKey().UserIds)
                    {
                        string userID = creds;
                        if (userID.Contains('<') && userID.Contains('>'))
                        {
                            userID = _MakeCleanAddress(userID, 0);
                        }
                        // Each address is checked against storage, with a replace prompt on a
                        // match; a refusal aborts the whole import before anything is added.
                        if (!_FindSecretKeyInStorageAndDelete(userID, out deleted, out deletePublicKey, passwordSite))
                            return false;
                        // Holds the last user ID examined, which is the one that caused a deletion
                        // when the loop breaks early.
                        userIDToDelete = creds;
                        if (deleted)
                            break;
                    }

                    // The imported ring is added as it is, passphrase protection included; its
                    // passphrase is never asked for here.
                    _SecretKeyRingBundle = PgpSecretKeyRingBundle.AddSecretKeyRing(_SecretKeyRingBundle, keyRing);

                    //Refreshing public key
                    publicKey = new PgpPublicKeyRing(keyRing.GetPublicKey().GetEncoded());
                }
            }
            return true;
        }

        /// <summary>
        /// Import public PGP key from the file
        /// </summary>
        /// <param name="filePath">Path to the file with key.</param>
        /// <param name="publicKey">Public key with the given ID</param>
        /// <param name="deletePublicKey">Indicates whether it is needed to delete public key with the default ID from storage.</param>
        /// <returns>True if succeeded</returns>
        private bool _ImportPublicKey(string filePath, PgpPublicKeyRing publicKey, bool deletePublicKey)
        {
            // A null key means the private import failed or returned no key, so the file itself is
            // parsed as a public ring.
            if (publicKey == null)
            {
                using (FileStream filest = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    if (filest.Position != 0) filest.Position = 0;
                    using (Stream stream = _GetDecoderStreamInternal(filest))
                    {
                        // Throws for files that are neither a secret nor a public ring;
                        // ImportCertificate reports that.
                        publicKey = new PgpPublicKeyRing(stream);
                    }
                }
            }

            // Set when the private import replaced a secret key, in which case any stored ring
            // with the incoming key ID is dropped without asking.
            if (deletePublicKey)
            {
                //delete old public key from storage
                if (_PublicKeyRingBundle.Contains(publicKey.GetPublicKey().KeyId))
                {
                    // RemovePublicKeyRing works by key ID, so the incoming ring removes the stored
                    // ring that has its ID; the Contains check guards against removing an absent
                    // ID.
                    _PublicKeyRingBundle = PgpPublicKeyRingBundle.RemovePublicKeyRing(_PublicKeyRingBundle, publicKey);
                }
            }
            else
            {
                //check dublicates of public keys
                bool found = false;
                // Compares each address of the incoming primary key with each address of every
                // stored primary key.
                foreach (object o in publicKey.GetPublicKey().GetUserIds())
                {
                    foreach (PgpPublicKeyRing publicKeyInternal in _PublicKeyRingBundle.GetKeyRings())
                    {
                        foreach (object oo in publicKeyInternal.GetPublicKey().GetUserIds())
                        {
                            string userid = o.ToString();
                            if (userid.Contains('<') && userid.Contains('>'))
                            {
                                userid = _MakeCleanAddress(userid, 0);
                            }

                            string userid2 = oo.ToString();
                            if (userid2.Contains('<') && userid2.Contains('>'))
                            {
                                userid2 = _MakeCleanAddress(userid2, 0);
                            }

                            // A matching address asks the user; answering No returns false before
                            // the incoming key is added.
                            if (String.Compare(userid, userid2, StringComparison.OrdinalIgnoreCase) == 0
                                && MessageBox.Show(string.Format(Resource.KeyExistanceWarningEmail, Resource.Public, userid), "JalmeZo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                return false;
                            // If the incoming key ID is already stored, that ring is removed on
                            // the first pair checked, whatever the address, so re-importing the
                            // same key replaces it.
                            if (_PublicKeyRingBundle.Contains(publicKey.GetPublicKey().KeyId))
                            {
                                _PublicKeyRingBundle = PgpPublicKeyRingBundle.RemovePublicKeyRing(_PublicKeyRingBundle, publicKey);
                                found = true;
                                break;
                            }
                            // Otherwise a stored ring with the same address but a different key ID
                            // is replaced by the incoming one.
                            if (String.Compare(userid, userid2, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                _PublicKeyRingBundle = PgpPublicKeyRingBundle.RemovePublicKeyRing(_PublicKeyRingBundle, publicKeyInternal);
                                found = true;
                                break;
                            }
                        }
                        if (found)
                            break;
                    }
                    if (found)
                        break;
                }
            }
            // AddPublicKeyRing rejects a key ID already in the bundle, which is why the removals
            // above come first.
            _PublicKeyRingBundle = PgpPublicKeyRingBundle.AddPublicKeyRing(_PublicKeyRingBundle, publicKey);
            return true;
        }

        /// <summary>
        /// Import PGP key from the file
        /// </summary>        
        /// <param name="certificateSite">Instance to work and manage form actions.</param>
        public void ImportCertificate(ICertificateSite certificateSite)
        {
            // The site supplies the file path; an empty path means the user cancelled.
            string filePath = certificateSite.ImportKeyPath;
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            PgpPublicKeyRing publicKey = null;
            bool deletePublicKey = false;
            string userIDToDelete = string.Empty;
            // Any exception from the private attempt is dropped, so the public attempt runs with a
            // null key and parses the file itself.
            try
            {
                //try to import it as a private key
                if (!_ImportPrivateKey(filePath, out publicKey, out deletePublicKey, out userIDToDelete, certificateSite))
                    return;
            }
            catch
            {
            }
            // Also runs after a successful private import, so the matching public ring is added
            // from the derived key.
            try
            {
                _ImportPublicKey(filePath, publicKey, deletePublicKey);
            }
            catch (IOException ex)
            {
                // An I/O error returns without refreshing the list.
                ExceptionForm.ShowException(Resource.ImportError, ex.ToString(), "JalmeZo");
                return;
            }
            catch (Exception ex)
            {
                // Other errors are shown, but the list is still refreshed so any partial change is
                // visible.
                ExceptionForm.ShowException(ex, "JalmeZo");
            }
            // The return value of the public import is not checked; the list is reloaded either
            // way.
            _LoadCertificatesList(certificateSite);
        }

        /// <summary>
        /// Performs exporting public key
        /// </summary>
        /// <param name="userID">The userID to find</param>
        /// <param name="passwordSite">Instance to work and manage form actions.</param>
        private void _ExportPublicKey(string userID, ICertificateSite passwordSite)
        {
            // An empty export path from the site means the user cancelled, and no file is written.
            string filePath = passwordSite.ExportKeyPath;
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            bool find = false;
            // Writes only the first public key whose cleaned address equals the given userID,
            // which is compared as passed, ignoring case.
            foreach (PgpPublicKeyRing publicKeyRin in _PublicKeyRingBundle.GetKeyRings())
            {
                foreach (PgpPublicKey key in publicKeyRin.GetPublicKeys())
                {
                    foreach (object tid in key.GetUserIds())
                    {
                        string id = tid.ToString();
                        if (id.Contains('<') && id.Contains('>'))
                        {
                            id = _MakeCleanAddress(id, 0);
                        }

                        // If nothing matches, no file is created and no error is shown.
                        if (String.Compare(id, userID, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // File.Create overwrites an existing file. The armored stream is
                            // disposed first, so its footer is written before the file closes.
                            using (Stream skrout = File.Create(filePath))
                            using (ArmoredOutputStream outStream = new ArmoredOutputStream(skrout))
                            {
                                // Only this key packet is encoded, not the whole ring with its
                                // subkeys.
                                key.Encode(outStream);
                            }
                            find = true;
                            break;
                        }
                    }
                    if (find)
                        break;
                }
                if (find)
                    return;
            }
        }

        /// <summary>
        /// Performs exporting private key
        /// </summary>
        /// <param name="userID">The userID to find</param>
        /// <param name="passwordSite">Instance to work and manage form actions.</param>
        private void _ExportPrivateKey(string userID, ICertificateSite passwordSite)
        {
            string filePath = passwordSite.ExportKeyPath;
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            bool find = false;
            // Finds the first matching secret key in the same way the public export does.
            foreach (PgpSecretKeyRing secretKeyRin in _SecretKeyRingBundle.GetKeyRings())
            {
                foreach (PgpSecretKey key in secretKeyRin.GetSecretKeys())
                {
                    foreach (string tid in key.UserIds)
                    {
                        string id = tid;
                        if (id.Contains('<') && id.Contains('>'))
                        {
                            id = _MakeCleanAddress(id, 0);
                        }

                        if (String.Compare(id, userID, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Creates the file only once a match is found, so a failed lookup
                            // leaves an existing file untouched.
                            using (Stream skrout = File.Create(filePath))
                            using (ArmoredOutputStream outStream = new ArmoredOutputStream(skrout))
                            {
                                // The secret key is written still encrypted under its passphrase,
                                // in ASCII armor.
                                key.Encode(outStream);
                            }
                            find = true;
                            break;
                        }
                    }
                    if (find)
                        break;
                }
                if (find)
                    return;
            }
        }

        /// <summary>
        /// Export certificate by the user email.
        /// </summary>
        /// <param name="email">User email.</param>
        /// <param name="passwordSite"></param>
        public void ExportCertificate(string email, ICertificateSite passwordSite)
        {
            if (string.IsNullOrEmpty(email))
            {
                return;
            }

            string keyID, userID;

            // The entry string is parsed; its key ID is not used to choose the key here, only the
            // user ID.
            _DetectUserIDAndKeyID(email, out keyID, out userID);

            // Guards against an entry that yields no user ID, which would otherwise match only
            // keys with an empty address.
            if (string.IsNullOrEmpty(userID))
            {
                ExceptionForm.ShowException(new InvalidOperationException("userID is null or empty"), "JalmeZo");
                return;
            }

            try
            {
                // The prefix built by _LoadCertificatesList decides the bundle; delete tests the
                // same prefix with a colon.
                if (email.ToLower().Contains("public key"))
                {
                    _ExportPublicKey(userID, passwordSite);
                }
                else
                {
                    _ExportPrivateKey(userID, passwordSite);
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, "JalmeZo");
            }
        }

        /// <summary>
        /// Gets a list of certificates.
        /// </summary>
        public IEnumerable<string> Certificates
        {
            get
            {
                // Loads on first access if the list was never built.
                if (_Certificates == null)
                {
                    _LoadCertificatesList(null);
                }
                // Returns a copy, so later refreshes do not change a sequence a caller already
                // holds.
                return _Certificates.ToArray();
            }
        }

        /// <summary>
        /// Save certificate settings(must be invoked before configuration form is closing).
        /// </summary>
        public void SaveSettings()
        {
            // Writes the public bundle, then the secret one; a null bundle left by a failed load
            // makes this throw.
            _WritePublicStorage();
            _WriteSecretStorage();
        }

        /// <summary>
        /// Get the Save certificate filter
        /// </summary>
        public string SaveFilterFilesExtension
        {
            get
            {
                // File dialog filter in "label|pattern" pairs: .gpg, .txt and all files.
                return ".gpg|*.gpg|.txt|*.txt|.*|*.*";
            }
        }

        /// <summary>
        /// Get the Import certificate filter
        /// </summary>
        public string ImportFilterFilesExtension
        {
            get
            {
                // Uses the same three filters as the save list, with the labels written as
                // patterns.
                return "*.gpg|*.gpg|*.txt|*.txt|*.*|*.*";
            }
        }



        /// <summary>
        /// Gets the current secret storage.
        /// </summary>
        private OID _PrivateStorageOID
        {
            get
            {
                // The storage OID is looked up once and cached for later calls.
                if (_PrivateStorageOIDInternal.IsEmptyOrUnspecified())
                {
                    // get cert storage
                    _PrivateStorageOIDInternal = EMLCryptoProvidersHelper.GetCertificateStorage(_Session, EMLCryptoProvidersHelper.PGPSecretStorageStorage);

                    // if secret storage not exists - create him!
                    if (_PrivateStorageOIDInternal.IsEmptyOrUnspecified())
                    {                        
                        // Creates the storage when none exists, so reading and writing always have
                        // a target.
                        _PrivateStorageOIDInternal = EMLCryptoProvidersHelper.CreateCertificateStorage(_Session, EMLCryptoProvidersHelper.PGPSecretStorageStorage);
                    }
                }

                return _PrivateStorageOIDInternal;
            }
        }

        /// <summary>
        /// Gets the current public storage.
        /// </summary>
        private OID _PublicStorageOID
        {
            get
            {
                // Resolves and caches the OID like the secret one, but for the public storage.
                if (_PublicStorageOIDInternal.IsEmptyOrUnspecified())
                {
                    // get cert storage
                    _PublicStorageOIDInternal = EMLCryptoProvidersHelper.GetCertificateStorage(_Session, EMLCryptoProvidersHelper.PGPPublicStorageStorage);

                    // if public storage not exists - create him!!
                    if (_PublicStorageOIDInternal.IsEmptyOrUnspecified())
                    {
                        // Created on first use if missing, matching the secret storage behaviour.
                        _PublicStorageOIDInternal = EMLCryptoProvidersHelper.CreateCertificateStorage(_Session, EMLCryptoProvidersHelper.PGPPublicStorageStorage);
                    }
                }

                return _PublicStorageOIDInternal;
            }
        }
        #endregion
    }
}
