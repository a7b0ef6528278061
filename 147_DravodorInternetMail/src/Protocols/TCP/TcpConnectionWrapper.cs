namespace Dravodor.InternetMail.Protocols.TCP
{
    /// <summary>
    /// How a client connection is secured: not at all, TLS from the start, or STARTTLS after the
    /// greeting. The names of one kind share its value.
    /// </summary>
    public enum TcpConnectionWrapper
    {
        NONE = 0,
        None = NONE,
        SSL = 1,
        Ssl = SSL,
        SslTls = SSL,
        STARTTLS = 2,
        StartTls = STARTTLS
    }
}
