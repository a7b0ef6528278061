namespace Dravodor.JalmeZo.ExternalModules.History.Interfaces
{
    /// <summary>
    /// History event analyzer provider
    /// </summary>
    public interface IEventAnalyzerProvider
    {
        /// <summary>
        /// Creates the event analyzer.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns>An instance of <see cref="IEventAnalyzer"/>, or null
        /// if analyzer couldn't be created.</returns>
        IEventAnalyzer CreateEventAnalyzer (ApplicationServer.ISession session);
    }
}
