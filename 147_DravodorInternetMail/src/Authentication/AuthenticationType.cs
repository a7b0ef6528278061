using System;

namespace Dravodor.InternetMail.Authentication
{
    /// <summary>
    /// Ways to sign in to a mail server; a server's supported set is a combination. The code of the
    /// library names some methods in more than one way: the names of one method share its value. In
    /// the POP3 client, Apop is the APOP command and UserPass the USER/PASS exchange.
    /// </summary>
    [Flags]
    public enum AuthenticationType
    {
        None = 0,
        PLAIN = 1,
        Plain = PLAIN,
        PlainText = PLAIN,
        LOGIN = 2,
        Login = LOGIN,
        CRAM_MD5 = 4,
        CramMD5 = CRAM_MD5,
        Cram_Md5 = CRAM_MD5,
        /// <summary>NTLM; AuthenticatedSmtp is NTLM with the credentials of the running process.</summary>
        NTLM = 8,
        Ntlm = NTLM,
        AuthenticatedSmtp = NTLM,
        GSSAPI = 16,
        APOP = 32,
        Apop = APOP,
        SIMPLE = 64,
        UserPass = SIMPLE,
        DRAVODOR_MD5 = 128,
        DIGEST_MD5 = 256,
        DigestMd5 = DIGEST_MD5,
        SSL = 512,
        OAuth2 = 1024,
        /// <summary>Methods the mail transport module (182) can name; no client or server here
        /// offers them.</summary>
        Kerberos5 = 2048,
        Anonymous = 4096,
        External = 8192
    }
}
