// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the server end of a call, before the request is read. A request for an object the server no
// longer publishes is answered with the CORBA OBJECT_NOT_EXIST the callers catch.
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using omg.org.CORBA;

namespace Ch.Elca.Iiop.MessageHandling {

    internal sealed class ObjectExistenceSink : IServerChannelSink {
        private readonly IChannelReceiver _Channel;
        private readonly IServerChannelSink _Next;

        internal ObjectExistenceSink(IChannelReceiver channel, IServerChannelSink next) {
            _Channel = channel;
            _Next = next;
        }

        public IServerChannelSink NextChannelSink { get { return _Next; } }

        public IDictionary Properties { get { return null; } }

        public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg,
            ITransportHeaders requestHeaders, Stream requestStream, out IMessage responseMsg,
            out ITransportHeaders responseHeaders, out Stream responseStream) {
            string url = requestHeaders[CommonTransportKeys.RequestUri] as string;
            string objectUri = null;
            if (url != null && _Channel.Parse(url, out objectUri) == null)
                objectUri = url;
            if (objectUri != null && RemotingServices.GetServerTypeForUri(objectUri) == null) {
                responseMsg = null;
                responseHeaders = new TransportHeaders();
                responseHeaders["Content-Type"] = "application/octet-stream";
                responseStream = new MemoryStream();
                BinaryFormatter formatter = new BinaryFormatter(new RemotingSurrogateSelector(),
                    new StreamingContext(StreamingContextStates.Other));
                formatter.Serialize(responseStream, new ReturnMessage(new OBJECT_NOT_EXIST(0, CompletionStatus.Completed_No), null));
                responseStream.Position = 0;
                return ServerProcessing.Complete;
            }
            return _Next.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream,
                out responseMsg, out responseHeaders, out responseStream);
        }

        public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state,
            IMessage msg, ITransportHeaders headers, Stream stream) {
            sinkStack.AsyncProcessResponse(msg, headers, stream);
        }

        public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state,
            IMessage msg, ITransportHeaders headers) {
            return null;
        }
    }
}
