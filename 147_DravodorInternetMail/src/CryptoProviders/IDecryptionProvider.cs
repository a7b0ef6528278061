namespace Dravodor.InternetMail.CryptoProviders
{
    /// <summary>
    /// Decrypts and verifies received messages (implemented by the crypto provider parts).
    /// </summary>
    public interface IDecryptionProvider
    {
    }
}
