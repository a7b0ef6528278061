namespace Dravodor.JalmeZo.ApplicationServer.Connection.ChannelProviders
{
    using System.Collections.Specialized;

    /// <summary>
    /// Defines the interface of channel providers.
    /// </summary>
    public interface IProvider
    {
        /// <summary>
        /// Gets a value that determines whether a specified URL matches this channel provider parameters.
        /// </summary>
        /// <param name="url">A URL to check for validity (format).</param>
        bool IsValidURL(string url);

        /// <summary>
        /// Registers in the remoting framework a channel appropriate for a given URL.
        /// </summary>
        /// <param name="advancedParameters">A list of advanced parameters.</param>
        void Provide(StringDictionary advancedParameters);

        /// <summary>
        /// Unregisters the channel which matches this provider's parameters.
        /// </summary>
        /// <remarks>
        /// This method must be implemented to unregister all channels that match the name of the channel provider.
        /// </remarks>
        void Unprovide();
    }
}
