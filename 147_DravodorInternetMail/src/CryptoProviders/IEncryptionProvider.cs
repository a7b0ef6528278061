using System.IO;

namespace Dravodor.InternetMail.CryptoProviders
{
    /// <summary>
    /// Encrypts and signs messages to be sent (implemented by the crypto provider parts).
    /// </summary>
    public interface IEncryptionProvider
    {
        void Encrypt(string email, string password, EncryptionOptions options);

        /// <summary>The detached signature (SignOnly) or the encrypted body (EncryptOnly) of the data.</summary>
        Stream EncryptData(Stream data, EncryptionOptions option);

        /// <summary>The options given to Encrypt.</summary>
        EncryptionOptions EncryptionOption { get; }

        string ContentTypeEncryptedHeaderValue { get; }

        /// <summary>The multipart/signed content type; {0} is its boundary.</summary>
        string ContentTypeSignedHeaderValue { get; }

        /// <summary>Header lines (each ending with CRLF) of the signature part.</summary>
        string[] SignatureKeyContentHeaders { get; }

        /// <summary>Header lines (each ending with CRLF) of the encrypted content.</summary>
        string[] EncriptionKeyContentHeaders { get; }
    }
}
