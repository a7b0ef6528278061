namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Why a server refused a connection.
    /// </summary>
    public enum DeniedConnectionReasons
    {
        None = 0,
        UndefinedRemoteEndpoint,
        BlackListedAddress,
        MaximumHostConnectionsCountExceeded,
        TotalSessionCountExceeded
    }
}
