/*
 * Holds one site binding and formats it as ip:port:host, using * for a blank address.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IIS
{
	[Serializable()]
	public class BindInfo
	{
		public int Port { get; set; }
		public bool UseHTTPS { get; set; }
		public string CertificateHash { get; set; }
		public string IPAdress { get; set; }
		public string Host { get; set; }

		public string Binding
		{
			get
			{
				var ip = IPAdress;
				if (string.IsNullOrWhiteSpace(ip))
				{
					ip = "*";
				}
				return string.Format("{0}:{1}:{2}", ip, Port, Host ?? string.Empty);
			}
		}

		public override string ToString()
		{
			// Example: HTTPS, port 443, blank IP and null host give "https:*:443::CertHash="
			// followed by the hash.
			return (UseHTTPS ? "https:" : "http:") + Binding +
				(UseHTTPS ? ":CertHash=" + CertificateHash : string.Empty);
		}
	}
}
