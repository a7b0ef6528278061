/*
 * Exposes an RSA public key so a caller can encrypt a password, then recovers the password. The
 * caller reads the XML key, encrypts the password bytes and assigns them to ScrambledPassword,
 * whose setter decrypts them with the private key and stores the text in Password. Dispose clears
 * the key, so decryption works only before it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.AutodetectSystem
{
    internal class AutodetectPasswordChanger : MarshalByRefObject, IPasswordChanger
    {
        private RSACryptoServiceProvider _RSA;

        public String ScramblingAlgorithmName
        {
            get { return "RSA"; }
        }

        public String ScramblingKeyXmlString
        {
            // Passing false exports only the public modulus and exponent, never the private part.
            get { return _RSA.ToXmlString(false); }
        }

        public Byte[] ScrambledPassword
        {
            // The false argument selects PKCS#1 v1.5 padding, so the sender must encrypt the same
            // way; the decrypted bytes are read as UTF-8.
            set { Password = new String(Encoding.UTF8.GetChars(_RSA.Decrypt(value, false))); }
        }

        /// <summary>
        /// Initializes a new instance of the AutoDetectPasswordChanger class
        /// </summary>
        public AutodetectPasswordChanger()
        {
            _RSA = (RSACryptoServiceProvider)RSA.Create(ScramblingAlgorithmName);
        }

        /// <summary>
        /// Получение пароля, полученного в расшифрованном виде.
        /// </summary>
        public String Password { get; private set; }

        public void Dispose()
        {
            _RSA.Clear();
        }
    }
}
