using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.ChannelProviders
{
    /// <summary>
    /// Channel provider for protocol Http
    /// </summary>
    internal class HTTP : IProvider
    {
        /// <summary>
        /// Determines whether the specified URL is valid URL for this channel provider
        /// </summary>
        /// <param name="url">The URL to check</param>
        /// <returns>true if the specified URL is valid; otherwise, false</returns>
        public Boolean IsValidURL(String url)
        {
            return url.StartsWith("http://");
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        public void Unprovide() { }

        /// <summary>
        /// Registers Http channel if it is not registered yet
        /// </summary>
        public void Provide(StringDictionary advancedParameters)
        {
            // Unlocked fast path; the flag is checked again under the lock.
            if (this._ChannelRegistered)
                return;
            lock (this)
            {
                if (_ChannelRegistered)
                    return;
                // An existing HttpChannel or HttpClientChannel is reused. An HttpServerChannel
                // alone does not count.
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                    if (typeof(HttpChannel).IsInstanceOfType(channel) ||
                        typeof(HttpClientChannel).IsInstanceOfType(channel))
                    {
                        this._ChannelRegistered = true;
                        break;
                    }
                if (this._ChannelRegistered == false)
                {
                    // Client-only channel with the binary formatter instead of the default SOAP
                    // one, so the server end must read binary messages.
                    ChannelServices.RegisterChannel(
                        new HttpClientChannel(
                            new ListDictionary(),
                            new BinaryClientFormatterSinkProvider()),
                        false);
                    this._ChannelRegistered = true;
                }
            }
        }

        /// <summary>
        /// Kept per instance, so another HTTP instance repeats the scan of registered channels.
        /// </summary>
        private Boolean _ChannelRegistered = false;
    }
}
