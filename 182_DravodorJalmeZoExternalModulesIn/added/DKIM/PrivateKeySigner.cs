// Gap: SMTPOutboundChannel signs outgoing mail with "new DkimSigner(PrivateKeySigner.Create(key), ...)";
// no part holds these DKIM signing classes (the mail library's DKIM folder, 147, has the
// canonicalizer only). The key is the PEM text the DKIM settings form (122) stores.
namespace Dravodor.InternetMail.DKIM
{
    internal class PrivateKeySigner
    {
        private PrivateKeySigner(string privateKey)
        {
            PrivateKey = privateKey;
        }

        /// <summary>The RSA private key in PEM form.</summary>
        public string PrivateKey { get; private set; }

        public static PrivateKeySigner Create(string privateKey)
        {
            return new PrivateKeySigner(privateKey);
        }
    }
}
