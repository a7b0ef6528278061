// Replacement for SEV, the outside government exchange of electronic documents that the "EDMS" module (034) reaches at the URL of a
// department's SEV settings (096 Schema.SEV.Integration URL and URL_NPA), written from the module's calls. It answers:
//   POST /send           a packet (135's Header as XML): kept for the organisation it is addressed to (to_org_id); a document's packet
//                        is answered with its receipt, a "delivered" acknowledgement of the addressee for the packet's msg_id, which
//                        135's AcknowledgementManager reads; an acknowledgement or an NPA notice is kept and answered 204
//   GET  /receive?org=id the next packet addressed to the organisation that it has not taken yet (200 with the XML), else 204
// The system id and password a call carries (headers SEV-System, SEV-Password) are kept with it. A packet that is no Header, or has
// no msg_id or addressee, is answered 400; an unknown path 404. Listens on http://localhost:<port>/ only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;

namespace SevExchange
{
	public sealed class SevService : IDisposable
	{
		readonly HttpListener _Listener = new HttpListener();
		readonly Thread _Thread;
		readonly List<Packet> _Packets = new List<Packet>();
		readonly List<string> _Requests = new List<string>();
		readonly object _Lock = new object();

		/// <summary>The address a department is given as its SEV URL.</summary>
		public readonly string Url;

		/// <summary>Listens at the port given; 0 takes a free port of this machine.</summary>
		public SevService(int port = 0)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://localhost:" + port;
			_Listener.Prefixes.Add(Url + "/");
			_Listener.Start();
			_Thread = new Thread(_Serve) { IsBackground = true, Name = "SevExchange" };
			_Thread.Start();
		}

		/// <summary>The packets kept so far, sent and handed in.</summary>
		public Packet[] Packets
		{
			get { lock (_Lock) return _Packets.ToArray(); }
		}

		/// <summary>The calls so far: method, path and query, and the system id and password they carried.</summary>
		public string[] Requests
		{
			get { lock (_Lock) return _Requests.ToArray(); }
		}

		/// <summary>Takes a packet in as if another organisation had sent it, for the organisation it is addressed to.</summary>
		public Header HandIn(string xml)
		{
			return _Keep(xml, null, null).Header;
		}

		Packet _Keep(string xml, string system, string password)
		{
			Header header;
			using (var reader = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
				header = Header.Deserialize(reader);
			if (string.IsNullOrEmpty(header.msg_id) || string.IsNullOrEmpty(header.to_org_id))
				throw new InvalidDataException("the packet has no msg_id or to_org_id");
			var packet = new Packet { Header = header, Xml = xml, System = system, Password = password, Received = DateTime.Now };
			lock (_Lock) _Packets.Add(packet);
			return packet;
		}

		void _Serve()
		{
			while (_Listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _Listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				catch (InvalidOperationException) { return; }
				try
				{
					_Answer(context);
				}
				catch (Exception x)
				{
					_Write(context.Response, x is InvalidDataException || x is InvalidOperationException ? 400 : 500, x.Message);
				}
			}
		}

		void _Answer(HttpListenerContext context)
		{
			var request = context.Request;
			string path = request.Url.AbsolutePath.TrimEnd('/');
			string system = request.Headers["SEV-System"], password = request.Headers["SEV-Password"];
			lock (_Lock) _Requests.Add(request.HttpMethod + " " + request.Url.PathAndQuery + " system=" + system + " password=" + password);
			if (request.HttpMethod == "POST" && path == "/send")
			{
				string xml;
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
					xml = reader.ReadToEnd();
				Packet packet = _Keep(xml, system, password);
				_Write(context.Response, packet.Header.Document == null ? 204 : 200, packet.Header.Document == null ? null : _Receipt(packet.Header));
			}
			else if (request.HttpMethod == "GET" && path == "/receive")
			{
				string org = request.QueryString["org"];
				Packet next;
				lock (_Lock)
				{
					next = _Packets.FirstOrDefault(p => !p.Taken && p.Header.to_org_id == org);
					if (next != null)
						next.Taken = true;
				}
				_Write(context.Response, next == null ? 204 : 200, next == null ? null : next.Xml);
			}
			else
				_Write(context.Response, 404, "Unknown call " + request.HttpMethod + " " + path);
		}

		/// <summary>The addressee's "delivered" acknowledgement of a document's packet, sent back to its sender.</summary>
		static string _Receipt(Header packet)
		{
			var receipt = new Header(packet.to_org_id, packet.to_organization, packet.to_sys_id)
			{
				msg_acknow = TypeHeader_BaseMsg_acknow.DontSendNotifications,
				to_org_id = packet.from_org_id,
				to_organization = packet.from_organization,
				to_sys_id = packet.from_sys_id,
				Acknowledgement = new Acknowledgement
				{
					msg_id = packet.msg_id,
					ack_type = Ack_type.Delivered,
					AckResult = new[] { new AckResult { errorcode = 0, errortext = "OK" } }
				}
			};
			using (var xml = new MemoryStream())
			{
				using (var writer = new StreamWriter(xml, new UTF8Encoding(false)))
					receipt.Serialize(writer);
				return new UTF8Encoding(false).GetString(xml.ToArray());
			}
		}

		static void _Write(HttpListenerResponse response, int status, string xml)
		{
			response.StatusCode = status;
			if (xml != null)
			{
				byte[] bytes = new UTF8Encoding(false).GetBytes(xml);
				response.ContentType = status == 200 ? "text/xml; charset=utf-8" : "text/plain; charset=utf-8";
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			response.Close();
		}

		public void Dispose()
		{
			try { _Listener.Stop(); _Listener.Close(); } catch (ObjectDisposedException) { }
			_Thread.Join(5000);
		}

		/// <summary>A packet SEV keeps: what was sent (or handed in), who sent it and whether its addressee has taken it.</summary>
		public sealed class Packet
		{
			public Header Header;
			public string Xml;
			public string System;
			public string Password;
			public DateTime Received;
			public bool Taken;
		}
	}
}
