using System.Net;
using System.Net.Sockets;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
    /// <summary>
    /// Checks the IP addresses typed into the routing settings.
    /// </summary>
    internal static class IPAddressValidator
    {
        /// <summary>
        /// True for an IPv4 address written in full dotted form ("192.168.0.1"); shorter forms that
        /// IPAddress.Parse would also take ("10.1") are refused.
        /// </summary>
        public static bool IsValidIP(string text)
        {
            IPAddress address;
            return IPAddress.TryParse(text, out address)
                && address.AddressFamily == AddressFamily.InterNetwork
                && text.Split('.').Length == 4;
        }
    }
}
