// Gap: the DKIM signer SMTPOutboundChannel configures (see PrivateKeySigner.cs); no part holds it.
// The signing itself is MimeKit's (see MailMessageDkimExtensions), over the message exactly as it
// was saved for sending, so the body hash is that of the body actually sent.
using System.Collections.Generic;

using Dravodor.InternetMail.Mail;

namespace Dravodor.InternetMail.DKIM
{
    internal class DkimSigner
    {
        /// <param name="body">The message text the caller took from the message's views; the
        /// signature covers the serialized body instead, as DKIM requires.</param>
        public DkimSigner(PrivateKeySigner privateKeySigner, string domain, string selector, MailMessage message, string body, string[] headersToSign)
        {
            PrivateKeySigner = privateKeySigner;
            Domain = domain;
            Selector = selector;
            Message = message;
            Body = body;
            HeadersToSign = headersToSign;
            SigningAlgorithm = SigningAlgorithm.RSASha256;
            HeaderCanonicalization = DkimCanonicalizationAlgorithm.Simple;
            BodyCanonicalization = DkimCanonicalizationAlgorithm.Simple;
        }

        public PrivateKeySigner PrivateKeySigner { get; private set; }
        public string Domain { get; private set; }
        public string Selector { get; private set; }
        public MailMessage Message { get; private set; }
        public string Body { get; private set; }
        public IList<string> HeadersToSign { get; private set; }

        public SigningAlgorithm SigningAlgorithm { get; set; }
        public DkimCanonicalizationAlgorithm HeaderCanonicalization { get; set; }
        public DkimCanonicalizationAlgorithm BodyCanonicalization { get; set; }
    }
}
