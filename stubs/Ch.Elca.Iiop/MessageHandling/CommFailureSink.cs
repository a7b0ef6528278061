// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// sits right before the TCP transport on the client, so that every failure to reach the server
// or to read its reply comes out as the CORBA COMM_FAILURE the callers catch.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using omg.org.CORBA;

namespace Ch.Elca.Iiop.MessageHandling {

    internal sealed class CommFailureSinkProvider : IClientChannelSinkProvider {

        public IClientChannelSinkProvider Next { get; set; }

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData) {
            return new CommFailureSink(Next.CreateSink(channel, url, remoteChannelData));
        }
    }

    internal sealed class CommFailureSink : IClientChannelSink {
        private readonly IClientChannelSink _Next;

        internal CommFailureSink(IClientChannelSink next) { _Next = next; }

        public IClientChannelSink NextChannelSink { get { return _Next; } }

        public IDictionary Properties { get { return _Next.Properties; } }

        public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream,
            out ITransportHeaders responseHeaders, out Stream responseStream) {
            try {
                _Next.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);
            } catch (Exception e) {
                throw new COMM_FAILURE(0, CompletionStatus.Completed_MayBe, e);
            }
        }

        public void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg,
            ITransportHeaders headers, Stream stream) {
            try {
                _Next.AsyncProcessRequest(sinkStack, msg, headers, stream);
            } catch (Exception e) {
                throw new COMM_FAILURE(0, CompletionStatus.Completed_No, e);
            }
        }

        public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state,
            ITransportHeaders headers, Stream stream) {
            sinkStack.AsyncProcessResponse(headers, stream);
        }

        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers) { return null; }
    }
}
