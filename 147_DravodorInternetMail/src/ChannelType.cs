using System;

namespace Dravodor.InternetMail
{
    /// <summary>
    /// How a mail channel secures its connections: plain, plain with STARTTLS, or TLS from the start
    /// (which cannot be combined with the others). The names of one kind share its value; the advanced
    /// account forms name them by their default SMTP port.
    /// </summary>
    [Flags]
    public enum ChannelType
    {
        PLAIN = 0,
        Unsecured = PLAIN,
        None = PLAIN,
        Raw_25Port = PLAIN,
        STARTTLS = 1,
        SecuredStartTls = STARTTLS,
        Secure_587Port = STARTTLS,
        Secure = 2,
        Secured = Secure,
        TLS = Secure,
        Tls = Secure,
        Ssl = Secure,
        SSL_465Port = Secure,
        /// <summary>The fourth SMTP connection kind of the advanced account forms (default port 110).</summary>
        TLS_110Port = 4,
        Tls1block = TLS_110Port,
        /// <summary>A server channel of the mail transport module (182) whose kind is not set yet.</summary>
        Anonymous = 8
    }
}
