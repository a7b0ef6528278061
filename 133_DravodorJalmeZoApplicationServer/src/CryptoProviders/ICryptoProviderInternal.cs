namespace Dravodor.JalmeZo.ApplicationServer.CryptoProviders
{
    /// <summary>
    /// An internal version of <see cref="ICryptoProvider"/>.
    /// </summary>
    internal interface ICryptoProviderInternal
    {
        /// <summary>
        /// Turns a string into encrypted bytes; Decrypt is the inverse, so a round trip must give
        /// back the original string.
        /// </summary>
        byte[] Encrypt(string value);
        string Decrypt(byte[] encryptedData);
    }

    /// <summary>
    /// Factory through which internal code obtains the crypto provider instead of constructing one.
    /// </summary>
    internal interface ICryptoProviderInternalFactory
    {
        ICryptoProviderInternal GetCryptoProviderInternal();
    }
}
