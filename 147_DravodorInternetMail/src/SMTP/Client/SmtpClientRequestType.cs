namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// What a callback asks the SMTP client to do next; ReqAnonymous means nothing yet.
    /// </summary>
    public enum SmtpClientRequestType
    {
        ReqAnonymous = 0,
        SendMessage,
        ReqMail = SendMessage,
        RSET,
        VRFY,
        EXPN,
        QUIT,
        ReqQuit = QUIT
    }
}
