namespace Dravodor.InternetMail.SMTP.Server
{
    /// <summary>
    /// The BODY the client declared for a message (RFC 6152, RFC 3030).
    /// </summary>
    public enum BodyType
    {
        _7BIT,
        _8BIT,
        BINARY
    }
}
