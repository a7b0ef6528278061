namespace Dravodor.InternetMail.POP3.Client
{
    /// <summary>
    /// States of a POP3 client session: the reply each one waits for. The session names its
    /// authentication states after the reply awaited; the names of one state share its value.
    /// </summary>
    public enum Pop3ClientState
    {
        Default = 0,
        NONE = Default,
        Greeting,
        Capa,
        Stls,
        User,
        Session_AUTH_USER_RESPONSE = User,
        Xlogin0,
        Session_AUTH_LOGIN_USER_RESPONSE = Xlogin0,
        Xlogin1,
        XCramMd5,
        Session_AUTH_CRAM_MD5 = XCramMd5,
        /// <summary>Waiting for the verdict of an APOP command.</summary>
        Apop,
        Session_AUTH_USER_PASS_RESPONSE = Apop,
        /// <summary>Waiting for the verdict on the credentials; authentication errors are reported in it.</summary>
        Auth,
        AUTHORIZATION = Auth,
        Session_AUTH_PLAIN_RESPONSE = Auth,
        /// <summary>Waiting for the server's answer to AUTH NTLM.</summary>
        Greeting2,
        Session_AUTH_NTLM = Greeting2,
        Stat,
        List,
        ListMulti,
        Uidl,
        UidlMulti,
        Retr,
        Session_RETR_RESPONSE = Retr,
        Top,
        Dele,
        Rset,
        Quit
    }
}
