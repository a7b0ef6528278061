// Stand-in for Microsoft.Web.Administration (IIS management API), written from the callers in
// 115_DravodorJalmeZoIISConfigurator: a site binding "address:port:host" with its protocol and certificate.
using System.Collections.Generic;
using System.Net;

namespace Microsoft.Web.Administration
{
    public class Binding
    {
        internal Binding(string protocol, string bindingInformation, byte[] certificateHash, string certificateStoreName)
        {
            Protocol = protocol;
            BindingInformation = bindingInformation;
            CertificateHash = certificateHash;
            CertificateStoreName = certificateStoreName;
        }

        public string Protocol { get; set; }
        public string BindingInformation { get; set; }
        public byte[] CertificateHash { get; set; }
        public string CertificateStoreName { get; set; }

        public string Host
        {
            get { string[] parts = BindingInformation.Split(':'); return parts.Length > 2 ? parts[2] : string.Empty; }
        }

        /// <summary>Null where the address or port cannot be read.</summary>
        public IPEndPoint EndPoint
        {
            get
            {
                string[] parts = BindingInformation.Split(':');
                IPAddress address;
                int port;
                if (parts.Length < 2 || !int.TryParse(parts[1], out port)) return null;
                if (parts[0] == "*" || parts[0] == string.Empty) address = IPAddress.Any;
                else if (!IPAddress.TryParse(parts[0], out address)) return null;
                return new IPEndPoint(address, port);
            }
        }
    }

    public class BindingCollection : List<Binding>
    {
        public Binding Add(string bindingInformation, string bindingProtocol)
        {
            Binding binding = new Binding(bindingProtocol, bindingInformation, null, null);
            Add(binding);
            return binding;
        }

        public Binding Add(string bindingInformation, byte[] certificateHash, string certificateStoreName)
        {
            Binding binding = new Binding("https", bindingInformation, certificateHash, certificateStoreName);
            Add(binding);
            return binding;
        }
    }
}
