// Stand-in for the supplier's portal (the outside server the Oblero module posts to at its library object's "Server url"): an HttpListener
// on this machine that takes each message the module posts, an XML document at an address below its url (status: a document's refusal,
// signatures: a registered document's signatures, sign: a document sent to a correspondent for signing), keeps it and answers 200.
// A message that is no XML document is answered 400.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ObleroPortal
{
	public sealed class PortalServer : IDisposable
	{
		readonly HttpListener _Listener = new HttpListener();
		readonly Thread _Thread;
		readonly List<KeyValuePair<string, XElement>> _Messages = new List<KeyValuePair<string, XElement>>();

		/// <summary>The address the module is given as the library's server url.</summary>
		public readonly string Url;

		public PortalServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://localhost:" + port + "/portal";
			_Listener.Prefixes.Add(Url + "/");
			_Listener.Start();
			_Thread = new Thread(_Serve) { IsBackground = true, Name = "ObleroPortal" };
			_Thread.Start();
		}

		/// <summary>The messages taken at the address (e.g. "sign"), in the order they came.</summary>
		public XElement[] Messages(string address)
		{
			lock (_Messages) return _Messages.Where(m => m.Key == address).Select(m => m.Value).ToArray();
		}

		void _Serve()
		{
			while (_Listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _Listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				string address = context.Request.Url.AbsolutePath.Substring(new Uri(Url).AbsolutePath.Length).Trim('/');
				int status = 200;
				string answer = "<ok />";
				try
				{
					using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					{
						XElement message = XElement.Parse(reader.ReadToEnd());
						lock (_Messages) _Messages.Add(new KeyValuePair<string, XElement>(address, message));
					}
				}
				catch (XmlException ex)
				{
					status = 400;
					answer = new XElement("error", ex.Message).ToString();
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.ContentType = "text/xml";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			_Listener.Close();
		}
	}
}
