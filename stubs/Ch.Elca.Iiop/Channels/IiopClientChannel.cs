// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the client channel. Calls to IIOP addresses travel over the .NET Remoting TCP transport.
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;
using Ch.Elca.Iiop.MessageHandling;
using Ch.Elca.Iiop.Util;

namespace Ch.Elca.Iiop {

    public class IiopClientChannel : IChannelSender {
        private readonly TcpClientChannel _Transport;
        private readonly string _Name;
        private readonly int _Priority;

        public IiopClientChannel() : this(new Hashtable(), null) { }

        public IiopClientChannel(IDictionary properties, IClientChannelSinkProvider sinkProvider) {
            _Name = IiopServerChannel.Setting(properties, "name", "IIOPClientChannel");
            _Priority = System.Convert.ToInt32(IiopServerChannel.Setting(properties, "priority", "1"));
            // The COMM_FAILURE sink goes last, right before the TCP transport.
            IClientChannelSinkProvider chain = sinkProvider ?? new BinaryClientFormatterSinkProvider();
            IClientChannelSinkProvider last = chain;
            while (last.Next != null)
                last = last.Next;
            last.Next = new CommFailureSinkProvider();
            _Transport = new TcpClientChannel(new Hashtable { { "name", _Name } }, chain);
        }

        public string ChannelName { get { return _Name; } }

        public int ChannelPriority { get { return _Priority; } }

        public string Parse(string url, out string objectURI) {
            return IiopUrl.Parse(url, out objectURI);
        }

        /// <summary>
        /// Answers for IIOP URLs and for object references published by IIOP channels; any other
        /// address is left to the other registered channels.
        /// </summary>
        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI) {
            objectURI = null;
            string tcpUrl = null;
            IChannelDataStore tcpData = null;
            if (url != null) {
                tcpUrl = IiopUrl.ToTcp(url);
                if (tcpUrl == null)
                    return null;
            } else {
                IChannelDataStore data = remoteChannelData as IChannelDataStore;
                if (data == null || data.ChannelUris == null)
                    return null;
                ArrayList uris = new ArrayList();
                foreach (string uri in data.ChannelUris) {
                    string tcp = IiopUrl.ToTcp(uri);
                    if (tcp != null)
                        uris.Add(tcp);
                }
                if (uris.Count == 0)
                    return null;
                tcpData = new ChannelDataStore((string[])uris.ToArray(typeof(string)));
            }
            IMessageSink sink = _Transport.CreateMessageSink(tcpUrl, tcpData, out objectURI);
            return sink == null ? null : new IiopClientSink(sink);
        }
    }
}
