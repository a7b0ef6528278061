/*
 * Scrambles a password with the RSA algorithm and key supplied by the server, then hands the
 * result to the CheckMyPassword object. Any exception, including one raised while that object is
 * disposed, turns into false plus the exception message.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.Client.LockUI
{
    class PasswordValidator : IPasswordValidator
    {
        private ISession _Session;

        public PasswordValidator(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        public bool Validate(string password, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                using (var passwordChanger = _Session.AccessControlManager.UserManagment.CheckMyPassword())
                {
                    var algorithmName = passwordChanger.ScramblingAlgorithmName;
                    // The cast throws if the named algorithm yields another RSA type, and that
                    // also ends as false.
                    using (var rsa = (RSACryptoServiceProvider)RSA.Create(algorithmName))
                    {
                        var xmlString = passwordChanger.ScramblingKeyXmlString;
                        rsa.FromXmlString(xmlString);

                        var clearPassword = password;
                        var bytes = Encoding.UTF8.GetBytes(clearPassword);
                        // false selects PKCS#1 v1.5 padding rather than OAEP.
                        var encryptedPasswordBytes = rsa.Encrypt(bytes, false);
                        passwordChanger.OldScrambledPassword = encryptedPasswordBytes;
                    }
                    // Disposal of passwordChanger runs after this return value is fixed, so a
                    // failure there still yields false.
                    return true;
                }
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }
    }
}
