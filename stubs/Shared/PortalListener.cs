// Shared by the portal stand-ins under stubs/ (OBTELIXPortal, ObleroPortal), linked into each of their projects: the HttpListener on
// this machine that they answer on. It listens at http://localhost:<a free port>/<path>/ on a background thread, hands each request
// to the stand-in's Answer and sends back what it gives as text/xml; a request whose body is no XML (an XmlException) is answered 400.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace PortalStandIns
{
	public abstract class PortalListener : IDisposable
	{
		readonly HttpListener _Listener = new HttpListener();
		readonly Thread _Thread;

		/// <summary>The address the stand-in listens at (no trailing slash).</summary>
		public readonly string Url;

		protected PortalListener(string path, string threadName)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://localhost:" + port + "/" + path;
			_Listener.Prefixes.Add(Url + "/");
			_Listener.Start();
			_Thread = new Thread(_Serve) { IsBackground = true, Name = threadName };
			_Thread.Start();
		}

		/// <summary>The answer to a request; status is 200 unless the stand-in sets another.</summary>
		protected abstract string Answer(HttpListenerRequest request, ref int status);

		void _Serve()
		{
			while (_Listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _Listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				int status = 200;
				string answer;
				try
				{
					answer = Answer(context.Request, ref status);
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
