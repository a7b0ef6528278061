// Stand-in for the supplier's portal (the outside server the Oblero module posts to at its library object's "Server url"): an HttpListener
// on this machine that takes each message the module posts, an XML document at an address below its url (status: a document's refusal,
// signatures: a registered document's signatures, sign: a document sent to a correspondent for signing), keeps it and answers 200.
// A message that is no XML document is answered 400. The listener itself is stubs/Shared/PortalListener.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace ObleroPortal
{
	public sealed class PortalServer : PortalStandIns.PortalListener
	{
		readonly List<KeyValuePair<string, XElement>> _Messages = new List<KeyValuePair<string, XElement>>();

		/// <summary>The stand-in at the address the module is given as the library's server url (Url).</summary>
		public PortalServer()
			: base("portal", "ObleroPortal")
		{
		}

		/// <summary>The messages taken at the address (e.g. "sign"), in the order they came.</summary>
		public XElement[] Messages(string address)
		{
			lock (_Messages) return _Messages.Where(m => m.Key == address).Select(m => m.Value).ToArray();
		}

		protected override string Answer(HttpListenerRequest request, ref int status)
		{
			string address = request.Url.AbsolutePath.Substring(new Uri(Url).AbsolutePath.Length).Trim('/');
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				XElement message = XElement.Parse(reader.ReadToEnd());
				lock (_Messages) _Messages.Add(new KeyValuePair<string, XElement>(address, message));
			}
			return "<ok />";
		}
	}
}
