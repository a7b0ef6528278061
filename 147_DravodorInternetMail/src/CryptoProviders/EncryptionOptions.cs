using System;

namespace Dravodor.InternetMail.CryptoProviders
{
    /// <summary>
    /// What an encryption provider does to a message body: sign it, encrypt it, or both.
    /// </summary>
    [Flags]
    public enum EncryptionOptions
    {
        None = 0,
        SignOnly = 1,
        EncryptOnly = 2,
        SignAndEncrypt = SignOnly | EncryptOnly
    }
}
