using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using Dravodor.InternetMail.SMTP.Client;

namespace Dravodor.InternetMail.Protocols.DNS
{
    /// <summary>
    /// Finds the mail servers of a domain from its MX records (RFC 5321 5.1), asking the DNS servers
    /// this machine is configured with.
    /// </summary>
    public static class DNSHostResolver
    {
        private const int _TypeMX = 15;
        private const int _Timeout = 3000;

        /// <summary>
        /// The mail exchangers of the domain, most preferred first. With no MX record the domain itself
        /// is returned when addHostWhenNoExchanger is set, otherwise nothing.
        /// </summary>
        public static string[] ResolveHost(string host, bool addHostWhenNoExchanger)
        {
            List<KeyValuePair<int, string>> exchangers;
            if (QueryMX(host, out exchangers) == DnsReplyCode.Ok && exchangers.Count != 0)
            {
                return exchangers.OrderBy(exchanger => exchanger.Key).Select(exchanger => exchanger.Value).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            }
            return addHostWhenNoExchanger ? new[] { host } : new string[0];
        }

        /// <summary>
        /// The servers to deliver the domain's mail to: its mail exchangers, or the domain itself
        /// (the implicit MX).
        /// </summary>
        public static string[] ResolveHost(string host, ISMTPSenderSite site)
        {
            return ResolveHost(host, true);
        }

        /// <summary>
        /// Asks each configured DNS server in turn for the MX records of the domain.
        /// </summary>
        internal static DnsReplyCode QueryMX(string domain, out List<KeyValuePair<int, string>> exchangers)
        {
            exchangers = new List<KeyValuePair<int, string>>();
            DnsReplyCode result = DnsReplyCode.TempError;
            foreach (IPAddress server in _DnsServers())
            {
                try
                {
                    byte[] reply = _Exchange(server, _CreateQuery(domain));
                    result = _ParseReply(reply, exchangers);
                    if (result != DnsReplyCode.TempError)
                    {
                        break;
                    }
                }
                catch (SocketException)
                {
                }
            }
            return result;
        }

        private static IEnumerable<IPAddress> _DnsServers()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => adapter.OperationalStatus == OperationalStatus.Up)
                .SelectMany(adapter => adapter.GetIPProperties().DnsAddresses)
                .Where(address => address.AddressFamily == AddressFamily.InterNetwork)
                .Distinct()
                .ToList();
        }

        private static byte[] _CreateQuery(string domain)
        {
            var query = new List<byte>();
            int id = new Random().Next(0x10000);
            query.AddRange(new[] { (byte)(id >> 8), (byte)id, (byte)((int)OPCODE.QUERY << 3 | 1), (byte)0, (byte)0, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0 });
            foreach (string label in domain.TrimEnd('.').Split('.'))
            {
                byte[] bytes = Encoding.ASCII.GetBytes(label);
                query.Add((byte)bytes.Length);
                query.AddRange(bytes);
            }
            query.AddRange(new byte[] { 0, 0, _TypeMX, 0, 1 });
            return query.ToArray();
        }

        private static byte[] _Exchange(IPAddress server, byte[] query)
        {
            using (var client = new UdpClient(server.AddressFamily))
            {
                client.Client.ReceiveTimeout = _Timeout;
                client.Send(query, query.Length, new IPEndPoint(server, 53));
                IPEndPoint remote = null;
                return client.Receive(ref remote);
            }
        }

        private static DnsReplyCode _ParseReply(byte[] reply, List<KeyValuePair<int, string>> exchangers)
        {
            var rcode = (RCODE)(reply[3] & 0x0F);
            if (rcode == RCODE.NAME_ERROR)
            {
                return DnsReplyCode.NoEntries;
            }
            if (rcode != RCODE.NO_ERROR)
            {
                return DnsReplyCode.TempError;
            }
            int questions = reply[4] << 8 | reply[5];
            int answers = reply[6] << 8 | reply[7];
            int offset = 12;
            for (int i = 0; i < questions; i++)
            {
                _ReadName(reply, ref offset);
                offset += 4;
            }
            for (int i = 0; i < answers; i++)
            {
                _ReadName(reply, ref offset);
                int type = reply[offset] << 8 | reply[offset + 1];
                int length = reply[offset + 8] << 8 | reply[offset + 9];
                offset += 10;
                if (type == _TypeMX)
                {
                    int preference = reply[offset] << 8 | reply[offset + 1];
                    int nameOffset = offset + 2;
                    exchangers.Add(new KeyValuePair<int, string>(preference, _ReadName(reply, ref nameOffset)));
                }
                offset += length;
            }
            return exchangers.Count == 0 ? DnsReplyCode.NoEntries : DnsReplyCode.Ok;
        }

        /// <summary>
        /// Reads a (possibly compressed) domain name and moves offset past it.
        /// </summary>
        private static string _ReadName(byte[] reply, ref int offset)
        {
            var labels = new List<string>();
            int position = offset;
            bool jumped = false;
            for (int hops = 0; hops < 64; hops++)
            {
                int length = reply[position];
                if (length == 0)
                {
                    position++;
                    break;
                }
                if ((length & 0xC0) == 0xC0)
                {
                    if (!jumped)
                    {
                        offset = position + 2;
                    }
                    jumped = true;
                    position = (length & 0x3F) << 8 | reply[position + 1];
                    continue;
                }
                labels.Add(Encoding.ASCII.GetString(reply, position + 1, length));
                position += length + 1;
            }
            if (!jumped)
            {
                offset = position;
            }
            return string.Join(".", labels);
        }
    }
}
