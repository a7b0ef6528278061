/*
 * Public host, optional port and TCP wrapper describing one SMTP delivery attempt.
 */
using Dravodor.InternetMail.Protocols.TCP;

namespace Dravodor.InternetMail.SMTP.Client
{
    public class SMTPSenderInformation : ISMTPTrySendToHost
    {
        public string Host { get; set; }
        public int? Port { get; set; }
        public TcpConnectionWrapper TcpConnectionWrapper { get; set; }
    }
}
