using System;

namespace Dravodor.InternetMail
{
    /// <summary>
    /// How a mail channel secures its connections: plain, plain with STARTTLS, or TLS from the start
    /// (which cannot be combined with the others). The names of one kind share its value.
    /// </summary>
    [Flags]
    public enum ChannelType
    {
        PLAIN = 0,
        Unsecured = PLAIN,
        STARTTLS = 1,
        SecuredStartTls = STARTTLS,
        Secure = 2,
        Secured = Secure,
        TLS = Secure,
        Tls = Secure
    }
}
