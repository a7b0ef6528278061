// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the channel for iiop-ssl:// addresses. The stand-in carries its calls over the same TCP
// transport as IiopChannel, WITHOUT encryption; the SSL settings ("TransportFactory",
// "ClientAuthentication") are accepted and not used.
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace Ch.Elca.Iiop {

    public class IiopChannelSSL : IChannelSender, IChannelReceiver {
        private readonly IiopChannel _Channel;

        public IiopChannelSSL(IDictionary properties) {
            _Channel = new IiopChannel(properties);
        }

        public string ChannelName { get { return _Channel.ChannelName; } }

        public int ChannelPriority { get { return _Channel.ChannelPriority; } }

        public string Parse(string url, out string objectURI) { return _Channel.Parse(url, out objectURI); }

        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI) {
            return _Channel.CreateMessageSink(url, remoteChannelData, out objectURI);
        }

        public object ChannelData { get { return _Channel.ChannelData; } }

        public string[] GetUrlsForUri(string objectURI) { return _Channel.GetUrlsForUri(objectURI); }

        public void StartListening(object data) { _Channel.StartListening(data); }

        public void StopListening(object data) { _Channel.StopListening(data); }
    }
}
