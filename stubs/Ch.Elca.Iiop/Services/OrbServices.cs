// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the ORB's process-wide services (here the code sets for strings and wide strings).
using System.Runtime.Remoting.Channels;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Services;

namespace omg.org.CORBA {

    public sealed class OrbServices {
        private static readonly OrbServices _Singleton = new OrbServices();
        private readonly object _Sync = new object();
        private CharSet _CharSet;
        private WCharSet _WCharSet;

        private OrbServices() { }

        public static OrbServices GetSingleton() { return _Singleton; }

        /// <summary>
        /// Sets the code sets for all channels. Once an IIOP channel is registered the code sets
        /// are fixed, and a later call raises BAD_INV_ORDER. (The stand-in transport sends strings
        /// as .NET strings, so the code sets are only recorded.)
        /// </summary>
        public void OverrideDefaultCharSets(CharSet charSet, WCharSet wcharSet) {
            lock (_Sync) {
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                    if (channel is IiopChannel || channel is IiopChannelSSL || channel is IiopClientChannel || channel is IiopServerChannel)
                        throw new BAD_INV_ORDER(1, CompletionStatus.Completed_No);
                _CharSet = charSet;
                _WCharSet = wcharSet;
            }
        }
    }
}
