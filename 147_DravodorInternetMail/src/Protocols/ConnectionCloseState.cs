namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// How a server session ended.
    /// </summary>
    public enum ConnectionCloseState
    {
        Unknown = 0,
        Success,
        Fail,
        ConnectionTimeOut
    }
}
