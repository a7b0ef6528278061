using System.Net.NetworkInformation;

namespace Dravodor.InternetMail.Network
{
    /// <summary>
    /// Facts about this machine on the network.
    /// </summary>
    public static class NetworkService
    {
        /// <summary>The fully qualified name of this host, as it introduces itself to servers.</summary>
        public static string HostName
        {
            get
            {
                IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
                return string.IsNullOrEmpty(properties.DomainName) || properties.DomainName == "(none)"
                    ? properties.HostName
                    : properties.HostName + "." + properties.DomainName;
            }
        }
    }
}
