using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{
    /// <summary>
    /// Defines outbound message transport external module's site object
    /// </summary>
    public interface IOutboundSite : ISite
    {
        /// <summary>
        /// Specifies mail message being transfered
        /// </summary>
        ExtendedMailMessageInTransportContext MailMessage { get; }
        /// <summary>
        /// Updates message recipients list info
        /// </summary>
        /// <param name="recipients">List of updated message recipient</param>
        void UpdateMessageRecipients(RecipientAddressDescription[] recipients);
    }
}
