namespace Dravodor.InternetMail.Logging
{
    /// <summary>
    /// The protocol log.
    /// </summary>
    public interface ILogger
    {
        void WriteError(ILoggerSite site, string message, params object[] args);

        void WriteWarning(ILoggerSite site, string message, params object[] args);

        void WriteInformation(ILoggerSite site, string message, params object[] args);
    }
}
