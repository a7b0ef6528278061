// Stand-in for the Vchasno service's HTTP API (the outside service 190's DocumentsTask, ArchiveParser and DocumentManager call at the
// department's "Service URL" with its token in the Authorization header). It answers, from the documents it keeps:
//   GET  /api/v2/incoming-documents?date_created_from=yyyy-MM-dd[&cursor=n]  the incoming documents created since that date, a page at
//        a time ({"documents":[...],"next_cursor":...}, next_cursor null on the last page)
//   GET  /api/v2/documents/{id}/archive                                      a zip of the document's file, its signatures (*.p7s) and the
//        service's receipt (Kvytantsiia.pdf)
//   POST /api/v2/documents/{id}/reject  {"text":...}                         rejects the document (its status becomes "7006")
// A wrong token is answered 403 and an unknown document 404, each with {"reason":...}, as the module's ErrorResult reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Vchasno.Api
{
	/// <summary>One document the service holds for the company whose token is given.</summary>
	public sealed class ServiceDocument
	{
		public string Id = Guid.NewGuid().ToString();
		public string Status = "7000";
		public string Title;
		public string Extension;
		public string Type;
		public string Number;
		/// <summary>The amount in hundredths (kopecks), as the service writes it; null when none.</summary>
		public string Amount;
		public DateTime DateCreated = DateTime.Now;
		public string EdrpouOwner;
		public string CompanyName;
		public byte[] Content;
		/// <summary>The document's signatures by file name (name.p7s).</summary>
		public Dictionary<string, byte[]> Signatures = new Dictionary<string, byte[]>();
		/// <summary>The reason given when the document was rejected; null while it is not.</summary>
		public string RejectionText;
	}

	public sealed class VchasnoService : IDisposable
	{
		public const string RejectedStatus = "7006";

		readonly HttpListener _Listener = new HttpListener();
		readonly Thread _Thread;
		readonly List<ServiceDocument> _Documents = new List<ServiceDocument>();
		readonly List<string> _Requests = new List<string>();

		public readonly string Token;
		public readonly int PageSize;
		/// <summary>The address the module is given as the department's service URL.</summary>
		public readonly string Url;

		public VchasnoService(string token, int pageSize = 2)
		{
			Token = token;
			PageSize = pageSize;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://localhost:" + port;
			_Listener.Prefixes.Add(Url + "/");
			_Listener.Start();
			_Thread = new Thread(_Serve) { IsBackground = true, Name = "Vchasno.Api" };
			_Thread.Start();
		}

		public ServiceDocument Add(ServiceDocument document)
		{
			lock (_Documents) _Documents.Add(document);
			return document;
		}

		public ServiceDocument Find(string id)
		{
			lock (_Documents) return _Documents.FirstOrDefault(d => d.Id == id);
		}

		/// <summary>The requests answered so far ("GET /api/v2/...").</summary>
		public string[] Requests
		{
			get { lock (_Requests) return _Requests.ToArray(); }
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
				try { _Answer(context); }
				catch (Exception x) { _Write(context.Response, 500, new JObject { ["reason"] = x.Message }); }
			}
		}

		void _Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath.TrimEnd('/');
			lock (_Requests) _Requests.Add(request.HttpMethod + " " + request.Url.PathAndQuery);

			if (request.Headers["Authorization"] != Token)
			{
				_Write(context.Response, 403, new JObject { ["reason"] = "Invalid token" });
				return;
			}

			string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (request.HttpMethod == "GET" && path == "/api/v2/incoming-documents")
			{
				_List(context, request);
				return;
			}
			if (segments.Length == 5 && segments[0] == "api" && segments[1] == "v2" && segments[2] == "documents")
			{
				ServiceDocument document = Find(segments[3]);
				if (document == null)
				{
					_Write(context.Response, 404, new JObject { ["reason"] = "Document not found" });
					return;
				}
				if (request.HttpMethod == "GET" && segments[4] == "archive")
				{
					_Archive(context.Response, document);
					return;
				}
				if (request.HttpMethod == "POST" && segments[4] == "reject")
				{
					string body;
					using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
						body = reader.ReadToEnd();
					lock (_Documents)
					{
						document.RejectionText = (string)JObject.Parse(body)["text"];
						document.Status = RejectedStatus;
					}
					_Write(context.Response, 200, new JObject());
					return;
				}
			}
			_Write(context.Response, 404, new JObject { ["reason"] = "Not found: " + request.HttpMethod + " " + path });
		}

		void _List(HttpListenerContext context, HttpListenerRequest request)
		{
			DateTime from;
			if (!DateTime.TryParseExact(request.QueryString["date_created_from"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out from))
			{
				_Write(context.Response, 400, new JObject { ["reason"] = "date_created_from is required" });
				return;
			}
			int start = 0;
			if (request.QueryString["cursor"] != null)
				start = int.Parse(request.QueryString["cursor"], CultureInfo.InvariantCulture);
			ServiceDocument[] matching;
			lock (_Documents)
				matching = _Documents.Where(d => d.DateCreated.Date >= from).ToArray();
			var page = new JArray(matching.Skip(start).Take(PageSize).Select(d => new JObject
			{
				["id"] = d.Id,
				["status"] = d.Status,
				["title"] = d.Title,
				["extension"] = d.Extension,
				["type"] = d.Type,
				["number"] = d.Number,
				["amount"] = d.Amount,
				["date_created"] = d.DateCreated.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
				["edrpou_owner"] = d.EdrpouOwner,
				["company_name"] = d.CompanyName,
			}));
			int next = start + PageSize;
			_Write(context.Response, 200, new JObject
			{
				["documents"] = page,
				["next_cursor"] = next < matching.Length ? (JToken)next.ToString(CultureInfo.InvariantCulture) : JValue.CreateNull(),
			});
		}

		static void _Archive(HttpListenerResponse response, ServiceDocument document)
		{
			var zip = new MemoryStream();
			using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
			{
				_Entry(archive, (document.Title ?? document.Id) + (document.Extension ?? ""), document.Content ?? new byte[0]);
				foreach (var signature in document.Signatures)
					_Entry(archive, signature.Key, signature.Value);
				_Entry(archive, "Kvytantsiia.pdf", Encoding.ASCII.GetBytes("%PDF-1.4\n% receipt of " + document.Id + "\n%%EOF\n"));
			}
			response.StatusCode = 200;
			response.ContentType = "application/zip";
			byte[] bytes = zip.ToArray();
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		static void _Entry(ZipArchive archive, string name, byte[] content)
		{
			using (Stream stream = archive.CreateEntry(name).Open())
				stream.Write(content, 0, content.Length);
		}

		static void _Write(HttpListenerResponse response, int status, JObject body)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
			response.StatusCode = status;
			response.ContentType = "application/json";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		public void Dispose()
		{
			_Listener.Close();
		}
	}
}
