using System;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// The SMTP extensions a server announced in its EHLO reply. The authentication mechanisms are
    /// named with and without the AUTH_ prefix; both names share one flag.
    /// </summary>
    [Flags]
    public enum SmtpClientOptions
    {
        PIPELINING = 1,
        SIZE = 2,
        STARTTLS = 4,
        BIT8MIME = 8,
        DSN = 16,
        ENHANCEDSTATUSCODES = 32,
        PLAIN = 64,
        AUTH_PLAIN = PLAIN,
        LOGIN = 128,
        AUTH_LOGIN = LOGIN,
        CRAM_MD5 = 256,
        AUTH_CRAM_MD5 = CRAM_MD5,
        NTLM = 512,
        AUTH_NTLM = NTLM,
        /// <summary>Asked about by the mail transport module (182); no SMTP server offers APOP, so
        /// the client never sets it.</summary>
        AUTH_APOP = 1024
    }
}
