namespace Dravodor.InternetMail.Logging
{
    /// <summary>
    /// The protocol log with its settings.
    /// </summary>
    public interface ILogger2 : ILogger
    {
        /// <summary>Whether message contents are logged as well as commands.</summary>
        bool IncludeMessegeData { get; }
    }
}
