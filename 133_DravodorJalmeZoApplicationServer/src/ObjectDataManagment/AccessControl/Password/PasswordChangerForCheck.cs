/*
 * Checks a user's current password, sent RSA-encrypted, without changing it. The constructor makes
 * a key pair. A client reads the public key from ScramblingKeyXmlString, encrypts the old password
 * and assigns it to OldScrambledPassword. That setter decrypts it, hashes it, compares the result
 * with the stored hash and throws on a mismatch, while ScrambledPassword always throws.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Password
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Connection;

    internal class PasswordChangerForCheck : Implementation.XInterface, IPasswordChanger, IPasswordChanger2
    {
        private readonly RSACryptoServiceProvider _RSA;
        private readonly DS.OID _UserOID;
        private IUserManagmentInternal _UserManagmentInternal;

        #region  .  .  .  .  .  .  .  .  .  .  .  .  public

        public PasswordChangerForCheck(DS.OID userOID, IUserManagmentInternal userManagmentInternal)
        {
            // Each instance gets a new key pair, so an encrypted password must go back to the same
            // instance that issued the public key.
            this._RSA = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(this.ScramblingAlgorithmName);
            this._UserOID = userOID;

            this._UserManagmentInternal = userManagmentInternal ?? throw new ArgumentNullException("userManagmentInternal");
        }

        #endregion

        #region  IPasswordChanger  interface

        /// <summary> <see cref="Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger.ScramblingAlgorithmName"/>.  </summary>
        public string ScramblingAlgorithmName
        {
            get { return "RSA"; }
        }

        /// <summary> <see cref="Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger.ScramblingKeyXmlString"/>. </summary>
        public string ScramblingKeyXmlString
        {
            // Passing false exports only the public parameters, not the private key.
            get { return this._RSA.ToXmlString(false); }
        }

        /// <summary><see cref="Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger.OldScrambledPassword"/>. </summary>
        public byte[] OldScrambledPassword
        {
            set
            {
                if ((value == null) || (value.Length == 0))
                    throw new ArgumentNullException("OldScrambledPassword");

                string loginName;
                string passwordHash;
                string displayName;
                string domain;
                AccountOptions accessMode;
                // Only passwordHash is used; the other outputs are ignored.
                this._UserManagmentInternal.GetUserInfo(this._UserOID, out loginName, out passwordHash, out displayName, out domain, out accessMode);

                // Decrypt with fOAEP false expects PKCS#1 v1.5 padding, and the plain bytes are
                // read as UTF-8 before hashing. The client must therefore encrypt the UTF-8 bytes
                // the same way.
                string oldPswd = Connection.AuthenticationAlgorithms.JalmeZo.Hash(new string(Encoding.UTF8.GetChars(this._RSA.Decrypt(value, false))));

                // Every occurrence of the literal "{fd}" is removed from the stored hash before an
                // ordinal, case-sensitive comparison.
                if (oldPswd != passwordHash.Replace("{fd}", ""))
                    throw new ApplicationException(ResourceInternal.IncorrectOldPassword);
            }
        }

        /// <summary> <see cref="Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger.ScrambledPassword"/>. </summary>
        public Byte[] ScrambledPassword { set { throw new NotImplementedException("Use only OldScrambledPassword to set current password"); } }

        #endregion

    } // class PasswordChangerForCheck

} // namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Password
