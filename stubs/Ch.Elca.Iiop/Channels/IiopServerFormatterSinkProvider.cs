// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the server formatter. A request first has its target checked, then it is read with the binary
// formatter at full type filter level, so that callback objects and IDL structs pass.
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using Ch.Elca.Iiop.MessageHandling;

namespace Ch.Elca.Iiop {

    public class IiopServerFormatterSinkProvider : IServerFormatterSinkProvider {
        private readonly BinaryServerFormatterSinkProvider _Formatter =
            new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };

        public IServerChannelSinkProvider Next { get; set; }

        public IServerChannelSink CreateSink(IChannelReceiver channel) {
            _Formatter.Next = Next;
            return new ObjectExistenceSink(channel, _Formatter.CreateSink(channel));
        }

        public void GetChannelData(IChannelDataStore channelData) {
            _Formatter.GetChannelData(channelData);
        }
    }
}
