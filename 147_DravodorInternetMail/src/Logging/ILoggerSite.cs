namespace Dravodor.InternetMail.Logging
{
    /// <summary>
    /// Something that writes to the protocol log: a session or a server.
    /// </summary>
    public interface ILoggerSite
    {
        /// <summary>Log name of the session; empty for a server.</summary>
        string SessionName { get; }

        string LoggerName { get; }

        /// <summary>Whether sent (true) or received (false) data is logged now.</summary>
        bool WriteEnabled(bool sendMode);
    }
}
