namespace Dravodor.InternetMail.CryptoProviders
{
    /// <summary>
    /// Encrypts and signs messages to be sent (implemented by the crypto provider parts).
    /// </summary>
    public interface IEncryptionProvider
    {
        void Encrypt(string email, string password, EncryptionOptions options);
    }
}
