// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the client end of a call. A proxy made from an IIOP URL is addressed to the tcp:// form of
// that URL, which the TCP transport underneath understands.
using System.Runtime.Remoting.Messaging;
using Ch.Elca.Iiop.Util;

namespace Ch.Elca.Iiop.MessageHandling {

    internal sealed class IiopClientSink : IMessageSink {
        private readonly IMessageSink _Next;

        internal IiopClientSink(IMessageSink next) { _Next = next; }

        public IMessageSink NextSink { get { return _Next; } }

        public IMessage SyncProcessMessage(IMessage msg) {
            return _Next.SyncProcessMessage(Readdress(msg));
        }

        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink) {
            return _Next.AsyncProcessMessage(Readdress(msg), replySink);
        }

        private static IMessage Readdress(IMessage msg) {
            IMethodCallMessage call = msg as IMethodCallMessage;
            if (call != null) {
                string tcp = IiopUrl.ToTcp(call.Uri);
                if (tcp != null)
                    msg.Properties["__Uri"] = tcp;
            }
            return msg;
        }
    }
}
