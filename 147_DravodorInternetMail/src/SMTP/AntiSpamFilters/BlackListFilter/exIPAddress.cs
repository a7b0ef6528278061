using System;
using System.Net;
using System.Net.Sockets;

namespace Dravodor.InternetMail.SMTP.AntiSpamFilters.BlackListFilter
{
    /// <summary>
    /// An IPv4 address as DNS blacklists are queried with it.
    /// </summary>
    public class exIPAddress
    {
        private readonly IPAddress _Address;

        /// <summary>A dotted address; anything else gives an invalid address.</summary>
        public exIPAddress(string address)
        {
            IPAddress parsed;
            if (IPAddress.TryParse(address, out parsed) && parsed.AddressFamily == AddressFamily.InterNetwork)
            {
                _Address = parsed;
            }
        }

        /// <summary>Four bytes, most significant first.</summary>
        public exIPAddress(byte[] address)
        {
            if (address != null && address.Length == 4)
            {
                _Address = new IPAddress(address);
            }
        }

        /// <summary>The address as a number, most significant byte first (192.168.0.1 is 0xC0A80001).</summary>
        public exIPAddress(long address)
        {
            if (address >= 0 && address <= uint.MaxValue)
            {
                _Address = new IPAddress(new[] { (byte)(address >> 24), (byte)(address >> 16), (byte)(address >> 8), (byte)address });
            }
        }

        public bool IsValid
        {
            get { return _Address != null; }
        }

        /// <summary>The bytes in reverse order, as the blacklist zone expects: "1.0.168.192".</summary>
        public string AsRevString
        {
            get
            {
                byte[] bytes = _Address.GetAddressBytes();
                Array.Reverse(bytes);
                return string.Join(".", bytes);
            }
        }

        public override string ToString()
        {
            return IsValid ? _Address.ToString() : string.Empty;
        }
    }
}
