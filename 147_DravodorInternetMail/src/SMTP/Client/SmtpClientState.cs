namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// States of an SMTP client session: the reply each one waits for. The session and the client
    /// name some states differently; the names of one state share its value.
    /// </summary>
    public enum SmtpClientState
    {
        Connecting,
        Connect = Connecting,
        Greeting = Connecting,
        SentEhloCommand,
        SentHeloCommand,
        SentStarttlsCommand,
        AuthenticatePlain,
        AUTH_PLAIN = AuthenticatePlain,
        AuthenticateLogin,
        AUTH_LOGIN = AuthenticateLogin,
        AuthenticateLoginUser,
        AuthenticateCRAMMD5,
        AUTH_CRAM_MD5 = AuthenticateCRAMMD5,
        AuthenticateNTLM,
        AUTH_NTLM = AuthenticateNTLM,
        /// <summary>Waiting for the verdict on the credentials; authentication errors are reported in it.</summary>
        Authenticating,
        Auth = Authenticating,
        AUTH = Authenticating,
        SentMailFromCommand,
        SentRcptCommand,
        SentDataCommand,
        SendingData,
        /// <summary>The message data has been queued; waiting for the reply to it.</summary>
        SendedData,
        MessageDataTransfer = SendedData,
        BDAT,
        SentResetCommand,
        SentVrfyCommand,
        SentExpnCommand,
        SentQuitCommand,
        Ended = SentQuitCommand,
        SessionStarting,
        SessionError,
        SessionClosed
    }
}
