/*
 * Holds one IIS site binding and renders it as the "address:port:host" string IIS stores. An unset
 * endpoint or the Any address becomes "*", IPv6 addresses are bracketed, a missing endpoint gives
 * port 0, and a blank Host gives an empty host.
 */
using System.Net;

namespace Dravodor.JalmeZo.IISConfigurator
{
    public class BindInfo
    {
        public IPEndPoint EndPoint { get; set; }
        public string Protocol { get; set; }
        public byte[] CertificateHash { get; set; }
        public string Host { get; set; }

        public string BindingInformation
        {
            get
            {
                string ip = "*";
                int port = 0;
                if (EndPoint != null)
                {
                    if (EndPoint.Address != IPAddress.Any)
                    {
                        ip = EndPoint.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
                            ? "[" + EndPoint.Address.ToString() + "]"
                            : EndPoint.Address.ToString();
                    }
                    port = EndPoint.Port;
                }

                string host = string.Empty;
                if (!string.IsNullOrWhiteSpace(Host))
                {
                    host = Host;
                }

                return string.Format("{0}:{1}:{2}", ip, port, host);
            }
        }
    }
}
