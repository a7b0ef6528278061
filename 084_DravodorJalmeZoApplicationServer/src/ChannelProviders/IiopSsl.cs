/*
 * Registers a remoting IIOP channel over an SSL transport, at most once per provider instance, and
 * unregisters it on request. Provide starts from CORBA.ApplyChannelProperties, adds the SSL
 * transport factory and the ClientAuthentication attribute from the connection string, then
 * registers the channel. Unprovide removes only that channel. Both take the same per-instance
 * lock, so registration and removal never interleave for one instance.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Ch.Elca.Iiop.Security.Ssl;
using Ch.Elca.Iiop;
using omg.org.CORBA;
using Ch.Elca.Iiop.Util;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Services;


namespace Dravodor.JalmeZo.ApplicationServer.Connection.ChannelProviders
{
    /// <summary>
    /// Channel provider for protocol Iiop-SSL
    /// </summary>
    internal class IiopSsl : IProvider
    {
        /// <summary>
        /// Determines whether the specified URL is valid URL for this channel provider
        /// </summary>
        /// <param name="URL">The URL to check</param>
        /// <returns>true if the specified URL is valid; otherwise, false</returns>
        public Boolean IsValidURL(String URL)
        {
            // CORBA.IsValidURL rejects every URL starting with "iiop-", so only this provider
            // claims an "iiop-ssl" URL.
            return URL.StartsWith("iiop-ssl", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Unregisters earlier created channel
        /// </summary>
        public void Unprovide()
        {
            lock (this._Sync)
            {
                if (this._Channel != null)
                {
                    ChannelServices.UnregisterChannel(this._Channel);
                    this._Channel = null;
                }
            }
        }

        /// <summary>
        /// Registers IIOPSSL channel if it is not registered yet
        /// </summary>
        public void Provide(StringDictionary connectionStringParams)
        {
            lock (this._Sync)
            {
                // Returns early only while this instance's own channel is still registered; an SSL
                // channel registered by anyone else does not stop a new one being added.
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                    if (typeof(IiopChannelSSL).IsInstanceOfType(channel) && this._Channel == channel)
                        return;
                MappingConfiguration.Instance.UseBoxedInAny = false;

                try
                {
                    // A BAD_INV_ORDER from this call is ignored, so registration goes on with the
                    // ORB's current charsets.
                    OrbServices.GetSingleton().OverrideDefaultCharSets(CharSet.UTF8, WCharSet.UTF16);
                }
                catch (BAD_INV_ORDER) { }

                IDictionary properties = new Hashtable();

                CORBA.ApplyChannelProperties(properties);

                properties["name"] = "IiopClientChannelSsl";
                properties["TransportFactory"] = "Ch.Elca.Iiop.Security.Ssl.SslTransportFactory,SSLPlugin";

                // StringDictionary returns null for a missing key, so without this attribute the
                // property is stored as null.
                String clientAuthentication = connectionStringParams["ClientAuthentication"];
                properties["ClientAuthentication"] = clientAuthentication;

                ChannelServices.RegisterChannel(
                    this._Channel = new IiopChannelSSL(properties),
                    false);
            }
        }

        private Object _Sync = new Object();
        private IChannel _Channel;
    }
}
