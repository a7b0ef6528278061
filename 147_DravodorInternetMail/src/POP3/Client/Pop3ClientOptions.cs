using System;

namespace Dravodor.InternetMail.POP3.Client
{
    /// <summary>
    /// The POP3 capabilities a server announced (CAPA). Some are named twice (X-prefixed by the
    /// client, plain by the autodetection); both names share one flag.
    /// </summary>
    [Flags]
    public enum Pop3ClientOptions
    {
        Default = 0,
        Top = 1,
        Uidl = 2,
        Stls = 4,
        USER = 8,
        User = USER,
        Pipelining = 16,
        LoginDelay = 32,
        AUTH_PLAIN = 64,
        XPlain = AUTH_PLAIN,
        APOP = 128,
        XAPop = APOP,
        CRAM_MD5 = 256,
        XCramMD5 = CRAM_MD5,
        XNtlm = 512,
        AUTH_LOGIN = 1024,
        XLogin = AUTH_LOGIN,
        AUTH_DRAVODOR_MD5 = 2048,
        /// <summary>SASL mechanisms the mail transport module (182) asks about; the client does not
        /// detect them, so a server never appears to offer them.</summary>
        AuthenticationKerberosV5 = 4096,
        AuthenticationGSSAPI = 8192,
        ExternalAuthenticationMechanism = 16384,
        AnonymousAuthenticationMechanism = 32768
    }
}
