// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the listening channel. It listens through the .NET Remoting TCP transport and publishes its
// objects under iiop:// addresses.
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Ch.Elca.Iiop.Util;

namespace Ch.Elca.Iiop {

    public class IiopServerChannel : IChannelReceiver {
        /// <summary>The settings the TCP listener understands; the IIOP-only ones are dropped.</summary>
        private static readonly string[] _ListenerSettings =
            { "port", "bindTo", "machineName", "useIpAddress", "rejectRemoteRequests", "exclusiveAddressUse" };

        private readonly TcpServerChannel _Transport;
        private readonly string _Name;
        private readonly int _Priority;

        internal IiopServerChannel(IDictionary properties, IServerChannelSinkProvider sinkProvider) {
            _Name = Setting(properties, "name", "IIOPServerChannel");
            _Priority = Convert.ToInt32(Setting(properties, "priority", "1"));
            Hashtable listener = new Hashtable { { "name", _Name } };
            foreach (string key in _ListenerSettings)
                if (properties[key] != null && properties[key].ToString().Length != 0)
                    listener[key] = properties[key];
            if (!listener.ContainsKey("port"))
                listener["port"] = IiopUrl.DefaultPort;
            _Transport = new TcpServerChannel(listener, sinkProvider ?? new IiopServerFormatterSinkProvider());
        }

        internal static string Setting(IDictionary properties, string key, string defaultValue) {
            object value = properties == null ? null : properties[key];
            return value == null || value.ToString().Length == 0 ? defaultValue : value.ToString();
        }

        public string ChannelName { get { return _Name; } }

        public int ChannelPriority { get { return _Priority; } }

        public string Parse(string url, out string objectURI) {
            return IiopUrl.Parse(url, out objectURI);
        }

        public object ChannelData {
            get {
                IChannelDataStore data = (IChannelDataStore)_Transport.ChannelData;
                return new ChannelDataStore(Array.ConvertAll(data.ChannelUris, IiopUrl.FromTcp));
            }
        }

        public string[] GetUrlsForUri(string objectURI) {
            return Array.ConvertAll(_Transport.GetUrlsForUri(objectURI), IiopUrl.FromTcp);
        }

        public void StartListening(object data) { _Transport.StartListening(data); }

        public void StopListening(object data) { _Transport.StopListening(data); }
    }
}
