namespace Dravodor.InternetMail.POP3.Client
{
    /// <summary>
    /// What a callback asks the POP3 client to do next; NONE means nothing yet.
    /// </summary>
    public enum Pop3ClientRequestType
    {
        NONE = 0,
        Noop,
        Stat,
        List,
        Uidl,
        Retr,
        Dele,
        Rset,
        Top,
        Quit,
        QUIT = Quit
    }
}
