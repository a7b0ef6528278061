// Stand-in for the outside approval web portal (the server the "WebPortalApproval" module reaches at its library's "Server url"). It
// keeps each form the module posts, by the action in its path:
//   POST /document    id, name, database, user       a document sent for approval
//   POST /signatures  id, employee, database, user   the document's signatures sent
//   POST /reject      id, text, database, user       the document rejected, with its reason
// and answers 200; any other request is answered 404. What the portal sends back (ReceiveData's posts) the tests send themselves.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;

namespace ApprovalPortal
{
	/// <summary>A form the portal received: its action and fields.</summary>
	public sealed class Received
	{
		public string Action;
		public NameValueCollection Fields;
	}

	public sealed class Portal : IDisposable
	{
		static readonly string[] Actions = { "document", "signatures", "reject" };

		readonly HttpListener _Listener = new HttpListener();
		readonly Thread _Thread;
		readonly List<Received> _Received = new List<Received>();

		/// <summary>The portal's address (http://localhost:port/), on a free port of this machine.</summary>
		public readonly string Url;

		public Portal()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://localhost:" + port + "/";
			_Listener.Prefixes.Add(Url);
			_Listener.Start();
			_Thread = new Thread(_Serve) { IsBackground = true, Name = "ApprovalPortal" };
			_Thread.Start();
		}

		/// <summary>What the portal has received, oldest first.</summary>
		public Received[] Items
		{
			get { lock (_Received) return _Received.ToArray(); }
		}

		void _Serve()
		{
			while (_Listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _Listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				string action = context.Request.Url.AbsolutePath.Trim('/');
				if (context.Request.HttpMethod == "POST" && Array.IndexOf(Actions, action) >= 0)
				{
					string body;
					using (var reader = new StreamReader(context.Request.InputStream))
						body = reader.ReadToEnd();
					lock (_Received)
						_Received.Add(new Received { Action = action, Fields = HttpUtility.ParseQueryString(body) });
					context.Response.StatusCode = 200;
				}
				else
					context.Response.StatusCode = 404;
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			_Listener.Close();
		}
	}
}
