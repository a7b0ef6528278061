/*
 * Condenses a site's binding list into a single port, address, HTTPS flag and certificate hash.
 * Each of these properties prefers the first HTTPS binding and falls back to the first plain HTTP
 * binding. When neither exists it yields DefaultPort, an empty address or a null hash. The two
 * private lookups scan Bindings again on every read, so the results always follow the current
 * array.
 */
using System;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IIS
{
	[Serializable()]
	public class IISConfiguration
	{
		public string HostName { get; set; }
		public int DefaultPort { get; set; }
		public int Port
		{
			get
			{
				// An empty or missing list yields DefaultPort without scanning the bindings.
				if (Bindings == null || Bindings.Length == 0)
				{
					return DefaultPort;
				}
				var httpsBind = _HTTPSBind;
				if (httpsBind != null)
				{
					return httpsBind.Port;
				}
				var httpBind = _HTTPBind;
				if (httpBind != null)
				{
					return httpBind.Port;
				}
				return DefaultPort;
			}
		}

		public string IPAddress
		{
			get
			{
				if (Bindings == null || Bindings.Length == 0)
				{
					return string.Empty;
				}
				var httpsBind = _HTTPSBind;
				if (httpsBind != null)
				{
					return httpsBind.IPAdress;
				}
				var httpBind = _HTTPBind;
				if (httpBind != null)
				{
					return httpBind.IPAdress;
				}
				return string.Empty;
			}
		}

		public bool UseHTTPS
		{
			get { return _HTTPSBind != null; }
		}

		public string CertificateHash
		{
			get
			{
				var httpsBind = _HTTPSBind;
				if (httpsBind != null)
				{
					return httpsBind.CertificateHash;
				}
				// Null rather than empty when there is no HTTPS binding, unlike IPAddress.
				return null;
			}
		}

		private BindInfo _HTTPBind
		{
			get
			{
				if (Bindings == null)
				{
					return null;
				}
				return Bindings.Where(item => !item.UseHTTPS).FirstOrDefault();
			}
		}

		private BindInfo _HTTPSBind
		{
			get
			{
				if (Bindings == null)
				{
					return null;
				}
				return Bindings.Where(item => item.UseHTTPS).FirstOrDefault();
			}
		}

		/// <summary>
		/// May be null; each derived property checks for that before filtering.
		/// </summary>
		public BindInfo[] Bindings { get; set; }
	}
}
