// Stand-in for the OBTELIX portal (the outside server the "BrimeTro" module talks to at the URL of a department's portal settings): an
// HttpListener on this machine. The module posts each exchange XML (a document, or an acknowledgement such as a rejection) to
// `<url>/messages` with its system id in the "OBTELIX-System" header; the portal keeps it under the department it is addressed to
// (the header's to_department) and answers 200 ("<ok />"); a message that is no XML is answered 400, one with no system id 401.
// `GET <url>/messages?department=X` gives back the messages left for department X as one <messages> element.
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

namespace OBTELIXPortal
{
	public sealed class PortalServer : IDisposable
	{
		readonly HttpListener _Listener = new HttpListener();
		readonly Thread _Thread;
		readonly List<KeyValuePair<string, XElement>> _Messages = new List<KeyValuePair<string, XElement>>();

		/// <summary>The address a department's portal settings name as the OBTELIX service URL.</summary>
		public readonly string Url;

		public PortalServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://localhost:" + port + "/obtelix";
			_Listener.Prefixes.Add(Url + "/");
			_Listener.Start();
			_Thread = new Thread(_Serve) { IsBackground = true, Name = "OBTELIXPortal" };
			_Thread.Start();
		}

		/// <summary>The messages kept for a department (its to_department), in the order they came.</summary>
		public XElement[] Messages(string department)
		{
			lock (_Messages) return _Messages.Where(m => m.Key == department).Select(m => m.Value).ToArray();
		}

		/// <summary>Leaves a message for a department, as another organisation's system would send it.</summary>
		public void Leave(XElement message)
		{
			lock (_Messages) _Messages.Add(new KeyValuePair<string, XElement>((string)message.Attribute("to_department"), message));
		}

		void _Serve()
		{
			while (_Listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _Listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				int status = 200;
				string answer = "<ok />";
				try
				{
					if (context.Request.HttpMethod == "GET")
						answer = new XElement("messages", Messages(context.Request.QueryString["department"])).ToString();
					else if (string.IsNullOrEmpty(context.Request.Headers["OBTELIX-System"]))
					{
						status = 401;
						answer = new XElement("error", "No system id").ToString();
					}
					else
						using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
							Leave(XElement.Parse(reader.ReadToEnd()));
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
