using System.Collections.Generic;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// The next command a callback asks the SMTP client to send.
    /// </summary>
    public class SmtpClientRequest
    {
        public SmtpClientRequest(SmtpClientRequestType type, string sourceAddress, IEnumerable<string> destinationAddresses)
        {
            Type = type;
            SourceAddress = sourceAddress;
            DestinationAddresses = destinationAddresses;
        }

        public SmtpClientRequestType Type { get; private set; }

        /// <summary>The sender (MAIL FROM), or the address to verify or expand.</summary>
        public string SourceAddress { get; private set; }

        /// <summary>The recipients (RCPT TO).</summary>
        public IEnumerable<string> DestinationAddresses { get; private set; }
    }
}
