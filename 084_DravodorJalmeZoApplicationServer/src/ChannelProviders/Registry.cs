using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.ChannelProviders
{
    /// <summary>
    /// Registry for channel providers
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// Gets list of registered providers
        /// </summary>
        public static IProvider[] Providers
        {
            get
            {
                // Returns a copy so callers can enumerate it while providers are added.
                lock (_Providers)
                    return _Providers.ToArray();
            }
        }

        /// <summary>
        /// Gets URLs to ObjRef from Channel Data that returned by
        /// ProcessMessage method of IObjRef interface
        /// </summary>
        /// <param name="channelDataItem">Item from IObjRef.ChannelData</param>
        /// <returns>array of URLs or null if URLs are not available</returns>
        public static String[] GetURLsFromChannelDataItem(Object channelDataItem)
        {
            // Only ChannelDataStore items carry URIs; any other channel data gives null.
            ChannelDataStore channelData = channelDataItem as ChannelDataStore;
            if (channelData != null)
                return channelData.ChannelUris;
            return null;
        }

        /// <summary>
        /// Adds provider to the registry
        /// </summary>
        /// <param name="provider">Provider to add</param>
        public static void Add(IProvider provider)
        {
            lock (_Providers)
                _Providers.Add(provider);
        }

        /// <summary>
        /// Registers the built-in providers: CORBA (IIOP), IiopSsl, TCP and HTTP.
        /// </summary>
        static Registry()
        {
            //initialize channels
            Add(new CORBA());
            Add(new IiopSsl());
            Add(new TCP());
            Add(new HTTP());
        }

        /// <summary>
        /// The capacity is only an initial size.
        /// </summary>
        private static List<IProvider> _Providers = new List<IProvider>(3);
    }
}
