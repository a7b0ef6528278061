using Dravodor.InternetMail.Protocols.TCP;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// One way to reach a receiving server: host, port (25 when not given) and security.
    /// </summary>
    public interface ISMTPTrySendToHost
    {
        string Host { get; }

        int? Port { get; }

        TcpConnectionWrapper TcpConnectionWrapper { get; }
    }
}
