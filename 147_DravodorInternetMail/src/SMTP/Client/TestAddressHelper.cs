/*
 * Rewrites test addresses whose domain has the form "port:N.host" into plain addresses at host,
 * and extracts the port N. Detection looks for "@port:". The text after '@' becomes the test host,
 * and every recipient's domain is replaced by the real host.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.InternetMail.SMTP.Client
{
    class TestAddressHelper
    {
        private const string _PortPrefix = "port:";
        private const string _EmailPrefix = "@port:";

        public static bool IsTestHost(string host)
        {
            return host.StartsWith(_PortPrefix);
        }

        public static string FixTestAddress(string emailAddress)
        {
            if (!IsTestAddress(emailAddress))
                return emailAddress;
            var host = GetTestHost(emailAddress);
            int port;
            string[] fixedTo;
            ParseTestAddress(host, new[] { emailAddress }, out port, out fixedTo);
            return fixedTo[0];
        }

        public static string ParseTestAddress(string host, string[] to, out int port, out string[] fixedTo)
        {
            var tmp = host.Remove(0, _PortPrefix.Length);
            var p = tmp.IndexOf('.');
            var portStr = tmp.Substring(0, p);
            int.TryParse(portStr, out port);
            var s = p + 1;
            var validHost = tmp.Substring(s, tmp.Length - s);
            fixedTo = _FixAddresses(validHost, to);
            return validHost;
        }

        private static string[] _FixAddresses(string validHost, string[] to)
        {
            var result = new List<string>();
            foreach (var address in to)
            {
                var index = address.IndexOf('@');
                // Remove(index + 1) keeps the local part and the '@', and the valid host is
                // appended after it.
                result.Add(address.Remove(index + 1) + validHost);
            }
            return result.ToArray();
        }

        public static bool IsTestAddress(string emailAddress)
        {
            return emailAddress.IndexOf(_EmailPrefix, StringComparison.Ordinal) != -1;
        }

        public static string GetTestHost(string emailAddress)
        {
            var index = emailAddress.IndexOf(_EmailPrefix, StringComparison.Ordinal);
            // Starting at index + 1 skips the '@', so the result begins with "port:", as
            // ParseTestAddress expects.
            return index != -1 ? emailAddress.Substring(index + 1) : emailAddress;
        }

    }
}
