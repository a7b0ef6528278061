using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.ChannelProviders
{
    /// <summary>
    /// Channel provider for protocol TCP
    /// </summary>
    internal class TCP : IProvider
    {
        /// <summary>
        /// Determines whether the specified URL is valid URL for this channel provider
        /// </summary>
        /// <param name="url">The URL to check</param>
        /// <returns>true if the specified URL is valid; otherwise, false</returns>
        public Boolean IsValidURL(String url)
        {
            // Case-sensitive prefix test.
            return url.StartsWith("tcp://");
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        public void Unprovide() { }

        /// <summary>
        /// Registers TCP channel if it is not registered yet
        /// </summary>
        public void Provide(System.Collections.Specialized.StringDictionary advancedParameters)
        {
            if (this._ChannelRegistered)
                return;
            lock (this)
            {
                if (_ChannelRegistered)
                    return;
                // Only TcpServerChannel or TcpChannel count; with just a TcpClientChannel, a new
                // TcpChannel is registered.
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                    if (typeof(TcpServerChannel).IsInstanceOfType(channel) || typeof(TcpChannel).IsInstanceOfType(channel))
                    {
                        this._ChannelRegistered = true;
                        break;
                    }
                if (this._ChannelRegistered == false)
                {
                    Dictionary<String, Object> advanced = new Dictionary<String, Object>();
                    // Assembly versions are left out of the stream and are not required to match
                    // on read, so client and server builds may differ in version.
                    advanced["includeVersions"] = false;
                    advanced["strictBinding"] = false;

                    // Port 0 lets the system pick a free port to listen on, so callbacks work
                    // without a fixed port.
                    ChannelServices.RegisterChannel(
                        new TcpChannel(
                            new Dictionary<String, Object>{ { "port", 0 } },
                            new BinaryClientFormatterSinkProvider(advanced, null),
                            new BinaryServerFormatterSinkProvider(advanced, null)
                        ),
                        false
                    );
                    this._ChannelRegistered = true;
                }
            }
        }

        private Boolean _ChannelRegistered = false;
    }
}
