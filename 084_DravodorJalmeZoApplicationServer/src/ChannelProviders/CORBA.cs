using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using omg.org.CORBA;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Util;
using Ch.Elca.Iiop.Services;
using System.Collections;
using System.Security.Cryptography;
using System.Reflection;
using System.Security;
using System.Runtime.Remoting.Channels;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.ChannelProviders
{
    /// <summary>
    /// Channel provider for CORBA
    /// </summary>
    internal class CORBA : IProvider
    {
        /// <summary>
        /// Determines whether the specified URL is valid URL for this channel provider
        /// </summary>
        /// <param name="url">The URL to check</param>
        /// <returns>true if the specified URL is valid; otherwise, false</returns>
        public Boolean IsValidURL(String url)
        {
            // "iiop-" prefixes such as iiop-ssl belong to other providers and must be rejected
            // before the general "iiop" test accepts them.
            if (url.StartsWith("iiop-", StringComparison.InvariantCultureIgnoreCase))
                return false;
            // Case-insensitive; corbaname, corbaloc, iiop and stringified IOR references are
            // accepted.
            return
                   url.StartsWith("corba", StringComparison.InvariantCultureIgnoreCase) ||
                   url.StartsWith("iiop", StringComparison.InvariantCultureIgnoreCase) ||
                   url.StartsWith("IOR:", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Unregisters earlier created channel
        /// </summary>
        public void Unprovide()
        {
            // Only a channel created by this instance is unregistered; when an existing channel
            // was adopted, nothing changes.
            if (this._Channel != null)
            {
                ChannelServices.UnregisterChannel(this._Channel);
                this._Channel = null;
                if (CORBAChannelRegistered)
                    CORBAChannelRegistered = false;
            }
        }

        /// <summary>
        /// Registers IIOP channel if it is not registered yet
        /// </summary>
        public void Provide(StringDictionary advancedParameters)
        {
            // Unlocked fast path; the flag is checked again under the lock.
            if (CORBAChannelRegistered)
                return;

            lock (ChannelLock)
            {
                if (CORBAChannelRegistered)
                    return;
                // An IIOP channel registered by other code counts. No channel is created then, and
                // Unprovide has nothing to remove.
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                    if (typeof(IiopChannel).IsInstanceOfType(channel) ||
                        typeof(IiopClientChannel).IsInstanceOfType(channel) ||
                        typeof(IiopServerChannel).IsInstanceOfType(channel))
                    {
                        CORBAChannelRegistered = true;
                        break;
                    }
                if (CORBAChannelRegistered == false)
                {
                    try
                    {
                        // A BAD_INV_ORDER here is ignored, and the char sets already in force
                        // stay.
                        OrbServices.GetSingleton().OverrideDefaultCharSets(CharSet.UTF8, WCharSet.UTF16);
                    }
                    catch (BAD_INV_ORDER) { }

                    IDictionary properties = new Hashtable();
                    ApplyChannelProperties(properties);

                    ChannelServices.RegisterChannel(
                        this._Channel = new IiopChannel(properties),
                        false);
                    // Set only after RegisterChannel returns, so a registration that throws lets a
                    // later call try again.
                    CORBAChannelRegistered = true;
                }
                // Runs even when an existing channel was found, because the mapping setting
                // applies to the whole process.
                MappingConfiguration.Instance.UseBoxedInAny = false;
            }
        }

        /// <summary>
        /// Applies channel properties
        /// </summary>
        /// <param name="properties">The output collection to store applied properties to</param>
        public static void ApplyChannelProperties(IDictionary properties)
        {
            //allow binding of the channel
            properties["port"] = 0;
            /* support bidirectional channel */
            properties["isBidirChannel"] = true;
            //agent is used so IP address may be wrong
            properties["useIpAddress"] = false;
            // compress messages to reduce network traffic
            properties["ziop"] = "lzo:3 low_value=1024";

            // Receive and send time out after one day, 86,400,000 ms. Requests time out after
            // seven days, 604,800,000 ms, which still fits in Int32.
            Int32 msInDay = 24 * 60 * 60 * 1000;
            properties["clientReceiveTimeOut"] = msInDay; //in milliseconds
            properties["clientRequestTimeOut"] = msInDay * 7; //in milliseconds
            properties["clientSendTimeOut"] = msInDay; //in milliseconds
        }

        private static Boolean CORBAChannelRegistered = false;
        private static readonly Object ChannelLock = new Object();
        private IiopChannel _Channel;
    }
}
