// Gap: ChannelsController reads the inbound SMTP channels' "excluded internal addresses" setting
// through CustomUnicastIPAddressInformation.TryParse; no part holds the class. An entry is an IP
// address, optionally followed by "/" and a prefix length or a dotted mask (for example
// "10.0.0.0/8" or "192.168.1.0/255.255.255.0").
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels
{
    internal class CustomUnicastIPAddressInformation : UnicastIPAddressInformation
    {
        private readonly IPAddress _Address;
        private readonly IPAddress _Mask;
        private readonly int _PrefixLength;

        private CustomUnicastIPAddressInformation(IPAddress address, int prefixLength)
        {
            _Address = address;
            _PrefixLength = prefixLength;
            if (address.AddressFamily == AddressFamily.InterNetwork)
            {
                uint mask = prefixLength == 0 ? 0u : uint.MaxValue << (32 - prefixLength);
                _Mask = new IPAddress(new[] { (byte)(mask >> 24), (byte)(mask >> 16), (byte)(mask >> 8), (byte)mask });
            }
            else
            {
                _Mask = IPAddress.Any;
            }
        }

        /// <summary>
        /// False when the text is no address, or its prefix or mask is out of range.
        /// </summary>
        public static bool TryParse(string text, out UnicastIPAddressInformation information)
        {
            information = null;
            if (string.IsNullOrWhiteSpace(text))
                return false;

            string[] parts = text.Trim().Split('/');
            IPAddress address;
            if (parts.Length > 2 || !IPAddress.TryParse(parts[0], out address))
                return false;

            int maxPrefix = address.AddressFamily == AddressFamily.InterNetwork ? 32 : 128;
            int prefixLength = maxPrefix;
            if (parts.Length == 2)
            {
                IPAddress mask;
                if (int.TryParse(parts[1], out prefixLength))
                {
                    if (prefixLength < 0 || prefixLength > maxPrefix)
                        return false;
                }
                else if (address.AddressFamily == AddressFamily.InterNetwork && IPAddress.TryParse(parts[1], out mask)
                    && mask.AddressFamily == AddressFamily.InterNetwork)
                {
                    byte[] b = mask.GetAddressBytes();
                    uint m = ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
                    prefixLength = 0;
                    while (prefixLength < 32 && (m & (0x80000000u >> prefixLength)) != 0)
                        prefixLength++;
                    // A mask must be contiguous ones followed by zeros.
                    if (prefixLength < 32 && (m << prefixLength) != 0)
                        return false;
                }
                else
                {
                    return false;
                }
            }

            information = new CustomUnicastIPAddressInformation(address, prefixLength);
            return true;
        }

        public override IPAddress Address { get { return _Address; } }
        public override IPAddress IPv4Mask { get { return _Mask; } }
        public override int PrefixLength { get { return _PrefixLength; } }
        public override bool IsDnsEligible { get { return false; } }
        public override bool IsTransient { get { return false; } }
        public override long AddressPreferredLifetime { get { return long.MaxValue; } }
        public override long AddressValidLifetime { get { return long.MaxValue; } }
        public override long DhcpLeaseLifetime { get { return 0; } }
        public override DuplicateAddressDetectionState DuplicateAddressDetectionState { get { return DuplicateAddressDetectionState.Preferred; } }
        public override PrefixOrigin PrefixOrigin { get { return PrefixOrigin.Manual; } }
        public override SuffixOrigin SuffixOrigin { get { return SuffixOrigin.Manual; } }
    }
}
