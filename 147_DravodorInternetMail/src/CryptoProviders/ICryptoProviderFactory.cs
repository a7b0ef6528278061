using System.IO;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.CryptoProviders
{
    /// <summary>
    /// Creates the crypto providers of a message; its presence lets signed content be read as ordinary parts.
    /// </summary>
    public interface ICryptoProviderFactory
    {
        /// <summary>The provider that verifies and decrypts the received content (the signed part's bytes as sent
        /// in encodedStream); null when the content is neither signed nor encrypted in a way the factory knows.</summary>
        IDecryptionProvider CreateDecryptionProvider(IMimeBasePart content, Stream encodedStream);
    }
}
