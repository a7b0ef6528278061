using System;
using System.Security.Cryptography.X509Certificates;
using Dravodor.InternetMail.Mail;

namespace Dravodor.InternetMail.CryptoProviders
{
    /// <summary>
    /// Decrypts and verifies received messages (implemented by the crypto provider parts).
    /// </summary>
    public interface IDecryptionProvider : IDisposable
    {
        IMailMessage DecryptedMessage { get; }

        bool IsSignatureValid { get; }

        bool IsDecryptedSuccessfully { get; }

        X509Certificate2Collection Certificates { get; }
    }
}
