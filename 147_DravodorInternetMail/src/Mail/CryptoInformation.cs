using System.IO;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// Set on a received message that was signed or encrypted: what it was, and its original bytes.
    /// </summary>
    [System.Serializable]
    public class CryptoInformation
    {
        public bool Crypted { get; set; }

        public bool Signed { get; set; }

        public Stream OriginalMessage { get; set; }
    }
}
