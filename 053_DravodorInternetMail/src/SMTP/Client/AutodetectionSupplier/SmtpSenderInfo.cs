/*
 * Describes one connection attempt: the target host, the port, and how the TCP connection is
 * secured.
 */
using Dravodor.InternetMail.Protocols.TCP;

namespace Dravodor.InternetMail.SMTP.Client.AutodetectionSupplier
{
    internal class SmtpSenderInfo : ISMTPTrySendToHost
    {
        public string Host { get; set; }
        public int? Port { get; set; }
        public TcpConnectionWrapper TcpConnectionWrapper { get; set; }
    }
}
