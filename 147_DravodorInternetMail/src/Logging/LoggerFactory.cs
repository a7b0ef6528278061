namespace Dravodor.InternetMail.Logging
{
    /// <summary>
    /// The protocol log the library writes to; null (no log) until the host sets one.
    /// </summary>
    public static class LoggerFactory
    {
        public static ILogger2 Logger { get; set; }
    }
}
