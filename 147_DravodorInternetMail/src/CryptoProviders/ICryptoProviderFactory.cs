namespace Dravodor.InternetMail.CryptoProviders
{
    /// <summary>
    /// Creates the crypto providers of a message; its presence lets signed content be read as ordinary parts.
    /// </summary>
    public interface ICryptoProviderFactory
    {
    }
}
