/*
 * Provides RSA encryption of strings for a user connection, using a key pair kept in the database
 * under the RSAKey property of ACS.Objects.ActorsDictionaryOID. The stored key text is itself
 * encrypted with a second RSA key built into the class. On construction the provider reads and
 * loads the stored key. When none is found, it encrypts its freshly created key and writes it
 * back. Encrypt and Decrypt use the persisted key, and both keys go through the same block
 * routines, which cut UTF-8 bytes into pieces that fit one RSA operation.
 */
using System;
using System.Security;

using ACS=Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using Ace = Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.CryptoProviders
{
    class InternalCryptoProvider : ICryptoProviderInternal
    {
        /// <summary>
        /// Connection used for every key read and write. The constructor does both, so it must be
        /// usable at construction time.
        /// </summary>
        IUserConnection _UserConnection;

        /// <summary>
        /// Per-instance key pair used by the public Encrypt and Decrypt.
        /// </summary>
        RSACryptoServiceProvider _RSA;
        /// <summary>
        /// Shared key parsed from the embedded key text. It only protects the stored private key.
        /// </summary>
        static RSACryptoServiceProvider _RSAInternal;

        public InternalCryptoProvider(IUserConnection userConnection)
        {
            this._UserConnection = userConnection;

            _Initialize();
        }

        void _Initialize()
        {
            // The new provider starts with its own random key pair. It is kept only when nothing
            // is stored; otherwise FromXmlString replaces it with the stored pair.
            this._RSA = new RSACryptoServiceProvider();
            string privateKey = _LoadPrivateKey();

            if (string.IsNullOrEmpty(privateKey))
            {
                // ToXmlString(true) includes the private parameters, so the saved text can rebuild
                // the full key pair later.
                _SavePrivateKey(_RSA.ToXmlString(true));
            }
            else
            {
                _RSA.FromXmlString(privateKey);
            }
        }

        string _LoadPrivateKey()
        {
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
            {
                var propertiesValue = locker.Connection.GetObjectProperties(
                    new[] { ACS.Objects.ActorsDictionaryOID },
                    new[] { new UserPropertyTag(ACS.PropertyTags.RSAKey) }
                );
                // Any missing or unexpected result shape, including a value whose discriminator is
                // not 258, counts as no key. It yields an empty string, which makes _Initialize
                // generate and save a key.
                if ((propertiesValue == null) || (propertiesValue.Length != 1) || (propertiesValue[0] == null) || (propertiesValue[0].Length != 1) || (propertiesValue[0][0].Value.Discriminator != 258))
                {
                    return string.Empty;
                }

                // The stored bytes are the internal-key ciphertext written by _SavePrivateKey.
                return _InternalDecrypt(propertiesValue[0][0].Value.GetbinVal());
            }
        }

        void _SavePrivateKey(string privateKey)
        {
            // Encrypted before the lock is taken, so a failure here writes nothing.
            byte[] encryptedData = _InternalEncrypt(privateKey);

            using (TransactionLocker locker = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
            {
                locker.Connection.WriteObjectProperties(
                    new[] { ACS.Objects.ActorsDictionaryOID },
                    new[] { new[] { UserPropertyBuilder.Create
                              (encryptedData,
                              ACS.PropertyTags.RSAKey)} },
                              false);

                // The write is committed explicitly before the locker is disposed.
                locker.CommitTransaction();
            }
        }

        // A 1024-bit key generated for this build: the source held only a placeholder where the key stands.
        static byte[] _InternalPrivateKey = Encoding.ASCII.GetBytes("<RSAKeyValue><Modulus>6x2iGX58nnsxCiSnT/kNfcNEoRLvTRGYfRmtE+EXZh8dc3gPi8LOgXbigjS8UaB+JG6rDmsjxowGnBLB95gB/iAdXetwlTeFKa0szqIeHSKy1XWTLlo8TWC12waVOHaih9O5smuU4D3HGrLhCtgz77wLSauw8OcLJbqWvWPtkK8=</Modulus><Exponent>AQAB</Exponent><P>/pITgSf3Y8cKwsE1Wz4I8pbLXF78uDUFzpFGIgCPPITLoNYBLmrFEJVTkywncateEvwJSqf3YzaYC1zzmcwLtQ==</P><Q>7G+XoLTZW+mRsO+X0HvFPRBwLjKEOsciSZmOXgS9gNYllxrRJPCW0DfaESwdLATuQ/BvnAb3em7gEBFzVLvRUw==</Q><DP>oFnhAUzsbqQUqiJLeqKzviKwDAolA98aPkiRtZ9GmidHoJLMgbFtWgnFcAGzAs2f3zN0otr0YEEmOpodM3YstQ==</DP><DQ>7FPiqKT8Ok3t7YCfK6n7jbz3lIWz/Bh9ojmVv05XqQbkTfRlJtpAtOGO2+lPQ2euTURwGvIvvjZDSmxW7lRJtw==</DQ><InverseQ>3WqhMqM9qnxITpex8g1RUUpn99oWuXysJ7Uw0QqOprTbPjnwi2l9OTa6z5IcG93FnmzcZYzOGKnsWr02eY6KAA==</InverseQ><D>0tFDZDCydThpBHtROrhKjJXml7dus2Avpxy6wLR4Uq1brwnchqkqmZOMDsxSf6607N3+q3MOJR2xX4jCO8wlG4xTRcDRqrz37Zm5w2XxE4mCwYSjgGSwc73USwmlSuxbcIRHXgjaqgDkaNc7dONK3dvyAahk4IakkUXA2aVyh+E=</D></RSAKeyValue>");

        static RSACryptoServiceProvider RSAInternal
        {
            get
            {
                // Built on first use and then shared by every instance.
                if (_RSAInternal == null)
                {
                    _RSAInternal = new RSACryptoServiceProvider();
                    // The key bytes were produced as ASCII, which UTF-8 decodes to the same text.
                    _RSAInternal.FromXmlString(new UTF8Encoding().GetString(_InternalPrivateKey));
                }

                return _RSAInternal;
            }
        }

        byte[] _InternalEncrypt(string value)
        {
            return _Encrypt(value, RSAInternal);
        }

        string _InternalDecrypt(byte[] encryptedData)
        {
            return _Decrypt(encryptedData, RSAInternal);
        }

        public byte[] Encrypt(string value)
        {
            return _Encrypt(value, this._RSA);
        }

        public string Decrypt(byte[] encryptedData)
        {
            return _Decrypt(encryptedData, this._RSA);
        }

        /// <summary>
        /// Cuts the UTF-8 bytes into blocks of at most 117 bytes, the largest input PKCS#1 v1.5
        /// padding (fOAEP false) allows for a 1024-bit key (128 - 11). It concatenates the 128-byte
        /// ciphertexts. For example, 300 bytes become blocks of 117, 117 and 66, giving 384 output
        /// bytes. An empty string gives an empty array.
        /// </summary>
        byte[] _Encrypt(string value, RSACryptoServiceProvider rsaCryptoServiceProvider)
        {
            List<byte> source = new List<byte>(new UTF8Encoding().GetBytes(value));

            const int encryptBlockLength = 117;

            List<byte> encryptedData = new List<byte>();
            for (int i = 0; i < source.Count;)
            {
                int length = encryptBlockLength;
                // The last block takes only the remaining bytes.
                if (source.Count < (i + encryptBlockLength))
                {
                    length = source.Count - i;
                }

                encryptedData.AddRange(rsaCryptoServiceProvider.Encrypt(source.GetRange(i, length).ToArray(), false));

                i = i + encryptBlockLength;
            }

            return encryptedData.ToArray();
        }

        /// <summary>
        /// Reverses _Encrypt by cutting the input into 128-byte ciphertext blocks. It expects
        /// exactly the concatenation _Encrypt produced with the same key; for example, 384 bytes
        /// give three blocks.
        /// </summary>
        string _Decrypt(byte[] encryptedData, RSACryptoServiceProvider rsaCryptoServiceProvider)
        {
            List<byte> source = new List<byte>(encryptedData);

            const int decryptBlockLength = 128;

            List<byte> unencryptedData = new List<byte>();
            for (int i = 0; i < source.Count;)
            {
                int length = decryptBlockLength;
                if (source.Count < (i + decryptBlockLength))
                {
                    length = source.Count - i;
                }

                unencryptedData.AddRange(rsaCryptoServiceProvider.Decrypt(source.GetRange(i, length).ToArray(), false));

                i = i + decryptBlockLength;
            }

            // Decoding runs once on the joined bytes, so a multi-byte UTF-8 character split across
            // two blocks is rebuilt correctly.
            return new string(new UTF8Encoding().GetChars(unencryptedData.ToArray()));
        }
    }
}
