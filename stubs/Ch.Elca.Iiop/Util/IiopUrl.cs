// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// reads the IIOP object addresses the callers use (iiop://, iiop1.2://, iiop-ssl://, corbaloc:)
// and maps them onto the tcp:// addresses of the .NET Remoting TCP transport that carries the calls.
using System;
using System.Text.RegularExpressions;

namespace Ch.Elca.Iiop.Util {

    internal static class IiopUrl {

        /// <summary>The IIOP port a URL without one means.</summary>
        internal const int DefaultPort = 2809;

        private static readonly Regex _Address = new Regex(
            @"^(?:iiop(?:-ssl)?(?:\d+\.\d+)?://(?:\d+\.\d+@)?|corbaloc:(?:iiop|ssliop)?:(?:\d+\.\d+@)?)" +
            @"(?<host>\[[^\]]+\]|[^:/,@]+)(?::(?<port>\d+))?(?:,[^/]*)?(?<key>/.*)?$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// "corbaloc::1.2@srv:11301/AccessRoot" gives "tcp://srv:11301/AccessRoot"; of a list of
        /// addresses the first is taken. Null when the URL is no IIOP address.
        /// </summary>
        internal static string ToTcp(string url) {
            if (url == null)
                return null;
            Match match = _Address.Match(url);
            if (!match.Success)
                return null;
            string port = match.Groups["port"].Success ? match.Groups["port"].Value : DefaultPort.ToString();
            return "tcp://" + match.Groups["host"].Value + ":" + port + match.Groups["key"].Value;
        }

        /// <summary>"tcp://host:port/uri" gives "iiop://host:port/uri"; other URLs stay as they are.</summary>
        internal static string FromTcp(string url) {
            if (url != null && url.StartsWith("tcp://", StringComparison.OrdinalIgnoreCase))
                return "iiop://" + url.Substring(6);
            return url;
        }

        /// <summary>Splits an IIOP address into its channel part and object URI; null for other URLs.</summary>
        internal static string Parse(string url, out string objectURI) {
            objectURI = null;
            string tcp = ToTcp(url);
            if (tcp == null)
                return null;
            int slash = tcp.IndexOf('/', 6);
            if (slash < 0)
                return FromTcp(tcp);
            objectURI = tcp.Substring(slash);
            return FromTcp(tcp.Substring(0, slash));
        }
    }
}
