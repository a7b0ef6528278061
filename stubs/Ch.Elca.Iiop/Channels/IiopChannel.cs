// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the two-way channel: a client channel, and a listener when a "port" is given (0 takes a free
// port, which lets the server call back into the client).
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace Ch.Elca.Iiop {

    public class IiopChannel : IChannelSender, IChannelReceiver {
        private readonly IiopClientChannel _Client;
        private readonly IiopServerChannel _Server;
        private readonly string _Name;
        private readonly int _Priority;

        public IiopChannel(IDictionary properties) : this(properties, null, null) { }

        public IiopChannel(IDictionary properties, IClientChannelSinkProvider clientSinkProvider,
                           IServerChannelSinkProvider serverSinkProvider) {
            _Name = IiopServerChannel.Setting(properties, "name", "IIOPChannel");
            _Priority = System.Convert.ToInt32(IiopServerChannel.Setting(properties, "priority", "1"));
            _Client = new IiopClientChannel(properties, clientSinkProvider);
            if (properties != null && properties["port"] != null)
                _Server = new IiopServerChannel(properties, serverSinkProvider);
        }

        public string ChannelName { get { return _Name; } }

        public int ChannelPriority { get { return _Priority; } }

        public string Parse(string url, out string objectURI) {
            return _Client.Parse(url, out objectURI);
        }

        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI) {
            return _Client.CreateMessageSink(url, remoteChannelData, out objectURI);
        }

        public object ChannelData { get { return _Server == null ? null : _Server.ChannelData; } }

        public string[] GetUrlsForUri(string objectURI) {
            return _Server == null ? new string[0] : _Server.GetUrlsForUri(objectURI);
        }

        public void StartListening(object data) {
            if (_Server != null)
                _Server.StartListening(data);
        }

        public void StopListening(object data) {
            if (_Server != null)
                _Server.StopListening(data);
        }
    }
}
