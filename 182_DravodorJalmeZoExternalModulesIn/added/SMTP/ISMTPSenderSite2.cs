// Gap: the sender sites of this module (SMTPOutboundChannel, OutboundMessagesController.SmtpSenderSite)
// implement ISMTPSenderSite2, the sender site that also names the server's own FQDN; the mail library's
// sender context (147 SMTP/Client/SMTPSenderContext.cs, not built) asks for it, but no part holds it.
namespace Dravodor.InternetMail.SMTP.Client
{
    internal interface ISMTPSenderSite2 : ISMTPSenderSite
    {
        /// <summary>The fully qualified domain name the sender introduces itself with.</summary>
        string FQDN { get; }
    }
}
