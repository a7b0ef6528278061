namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Класс-вспомогательная оболочка для шифрования паролей
    /// </summary>
    public class ScremblingPasswordHelper
    {
        /// <summary>
        /// Шифрует пароль для передачи по сети
        /// </summary>
        /// <param name="scramblingKeyXmlString">XML, описывающий ключ для шифрования</param>
        /// <param name="scramblingAlgorithmName">Наименование алгоритма шифрования</param>
        /// <param name="password">Пароль для шифрования</param>
        public static byte[] ScremblePassword(
            string scramblingKeyXmlString, string scramblingAlgorithmName, string password)
        {
            // The algorithm name goes to the factory, and the result is cast to
            // RSACryptoServiceProvider, so a name that yields another RSA implementation throws
            // InvalidCastException.
            using (RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(scramblingAlgorithmName))
            {
                // The XML key must carry at least the public modulus and exponent. Encrypting
                // needs only the public part.
                rsa.FromXmlString(scramblingKeyXmlString);
                // Passing false selects PKCS#1 v1.5 padding, so the decrypting side must use the
                // same padding. UTF-8 bytes longer than the key size less 11 bytes throw
                // CryptographicException.
                return rsa.Encrypt(Encoding.UTF8.GetBytes(password), false);
            }
        }
    }
}
