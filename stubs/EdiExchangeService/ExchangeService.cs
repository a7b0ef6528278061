// Replacement for the EDI provider's exchange service (the outside HTTP/JSON service that 180's Request calls at the
// department's EDI URL), written from 180's Request calls. It answers, from the packages it keeps:
//   POST /ptn/makexmldoc  the XML body built from the document's head fields and tables, and a plain PDF of its text
//   POST /ptn/send        keeps the signed package for the recipient's EDRPOU/department; answers its unique name and version
//   POST /ptn/rcv         a department's packages not yet acknowledged (after LastDocVer when given), a page at a time
//   POST /ptn/rcvdocok    the recipient's acknowledgement of a package: the package is delivered, a receipt is made
//   POST /p7sfromsign     a signed pack split into its content and its detached signature
//   POST /ptn/makekvt     a receipt (KVT) of an incoming document: its acceptance or rejection, unsigned, for the client to sign
// Each answer is 180's answer class ({"Code":0,...}); a refused call has a non-zero Code and a Message, an unknown path
// is answered 404. Listens on http://localhost:<port>/ only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeKvt;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc.Multiside;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.P7sFromSign;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.Rcv;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvDocOK;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.Send;
using Newtonsoft.Json;

namespace EdiExchangeService
{
	public sealed class ExchangeService : IDisposable
	{
		/// <summary>Codes of refused calls.</summary>
		public const int ErrorParameters = 1, ErrorNotSigned = 2, ErrorNotFound = 3, ErrorNoCertificate = 4, ErrorInvalidBody = 5;
		/// <summary>Packages given in one /ptn/rcv answer (HasMore tells of the rest).</summary>
		public const int PageSize = 10;

		readonly HttpListener _Listener = new HttpListener();
		readonly Thread _Thread;
		readonly List<Package> _Packages = new List<Package>();
		readonly List<string> _Requests = new List<string>();
		readonly List<byte[]> _MadeBodies = new List<byte[]>();
		readonly object _Lock = new object();
		long _DocVer;

		/// <summary>The address a department is given as its EDI URL.</summary>
		public readonly string Url;

		/// <summary>Listens at the port given; 0 takes a free port of this machine.</summary>
		public ExchangeService(int port = 0)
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
			_Thread = new Thread(_Serve) { IsBackground = true, Name = "EdiExchangeService" };
			_Thread.Start();
		}

		/// <summary>The packages taken in so far.</summary>
		public Package[] Packages
		{
			get { lock (_Lock) return _Packages.ToArray(); }
		}

		/// <summary>The XML bodies /ptn/makexmldoc made so far.</summary>
		public byte[][] MadeBodies
		{
			get { lock (_Lock) return _MadeBodies.ToArray(); }
		}

		/// <summary>The paths asked so far.</summary>
		public string[] Requests
		{
			get { lock (_Lock) return _Requests.ToArray(); }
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
					_Write(context.Response, 500, new { Code = -1, Message = x.Message });
				}
			}
		}

		void _Answer(HttpListenerContext context)
		{
			var request = context.Request;
			string path = request.Url.AbsolutePath.TrimEnd('/');
			lock (_Lock) _Requests.Add(path);
			string body;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();

			if (request.HttpMethod != "POST")
			{
				_Write(context.Response, 405, new { Code = -1, Message = "POST expected" });
				return;
			}
			object answer;
			switch (path)
			{
				case "/ptn/makexmldoc":
					answer = MakeXMLDoc(_Read<MakeXMLDocInputParamsMultiside>(body));
					break;
				case "/ptn/send":
					answer = Send(_Read<SendInputParams>(body));
					break;
				case "/ptn/rcv":
					answer = Rcv(_Read<RcvInputParams>(body));
					break;
				case "/ptn/rcvdocok":
					answer = RcvDocOK(_Read<RcvDocOKInputParams>(body));
					break;
				case "/p7sfromsign":
					answer = P7sFromSign(_Read<P7sFromSignParams>(body));
					break;
				case "/ptn/makekvt":
					answer = MakeKvt(_Read<MakeKvtInputParams>(body));
					break;
				default:
					_Write(context.Response, 404, new { Code = -1, Message = "Unknown call " + path });
					return;
			}
			_Write(context.Response, 200, answer);
		}

		CommandMakeXMLDocResult MakeXMLDoc(MakeXMLDocInputParams p)
		{
			if (string.IsNullOrEmpty(p.Edrpou))
				return new CommandMakeXMLDocResult { Code = ErrorParameters, Message = "Edrpou of the sender is not given" };
			if (string.IsNullOrEmpty(p.DocName))
				return new CommandMakeXMLDocResult { Code = ErrorParameters, Message = "DocName is not given" };
			if (p.NoXsdValidation == 0 && string.IsNullOrEmpty(p.CharCode))
				return new CommandMakeXMLDocResult { Code = ErrorParameters, Message = "CharCode (the document's form) is not given" };
			var route = (p as MakeXMLDocInputParamsMultiside)?.Route;
			if (route != null && route.Any(s => s == null || string.IsNullOrEmpty(s.Edrpou)))
				return new CommandMakeXMLDocResult { Code = ErrorParameters, Message = "A route side has no Edrpou" };

			byte[] xml = XmlBody.Build(p, DateTime.Now);
			byte[] pdf = PlainPdf.Make(XmlBody.Lines(p));
			lock (_Lock) _MadeBodies.Add(xml);
			return new CommandMakeXMLDocResult { Code = 0, Body = Convert.ToBase64String(xml), Pdf = Convert.ToBase64String(pdf) };
		}

		CommandSendResult Send(SendInputParams p)
		{
			if (string.IsNullOrEmpty(p.Edrpou) || string.IsNullOrEmpty(p.RcvEdrpou))
				return new CommandSendResult { Code = ErrorParameters, Message = "Edrpou and RcvEdrpou must be given" };
			if (string.IsNullOrEmpty(p.Cert) || string.IsNullOrEmpty(p.Key))
				return new CommandSendResult { Code = ErrorNoCertificate, Message = "The sender's encryption certificate and key are not given" };
			byte[] pack = _FromBase64(p.MedocBody);
			if (pack == null || !SignedPack.TrySplit(pack, out byte[] xml, out byte[] signature))
				return new CommandSendResult { Code = ErrorNotSigned, Message = "MedocBody is not a signed document body" };
			if (XmlBody.Parse(xml) == null)
				return new CommandSendResult { Code = ErrorInvalidBody, Message = "MedocBody holds no document made by makexmldoc" };
			if (p.ImageBody != null && !string.IsNullOrEmpty(p.ImageBody.Body))
			{
				byte[] image = _FromBase64(p.ImageBody.Body);
				if (image == null || !SignedPack.TrySplit(image, out _, out _))
					return new CommandSendResult { Code = ErrorNotSigned, Message = "ImageBody is not a signed file" };
			}

			lock (_Lock)
			{
				var package = new Package
				{
					FileName = p.Edrpou + "_" + Guid.NewGuid().ToString("N") + ".xml",
					DocVer = ++_DocVer,
					Received = DateTime.Now,
					Edrpou = p.Edrpou,
					Name = p.Name,
					Dept = p.Dept ?? string.Empty,
					RcvEdrpou = p.RcvEdrpou,
					RcvDept = p.RcvDept ?? string.Empty,
					MedocBody = p.MedocBody,
					ImageBody = p.ImageBody,
					AttachmentBody = p.AttachmentBody,
					Xml = xml
				};
				_Packages.Add(package);
				return new CommandSendResult { Code = 0, FileName = package.FileName, DocVer = package.DocVer };
			}
		}

		CommandRcvResult Rcv(RcvInputParams p)
		{
			if (string.IsNullOrEmpty(p.Edrpou))
				return new CommandRcvResult { Code = ErrorParameters, Message = "Edrpou is not given" };
			if (p.CertKeyGroup == null || !p.CertKeyGroup.Any(s => !string.IsNullOrEmpty(s.Cert) && !string.IsNullOrEmpty(s.Key)))
				return new CommandRcvResult { Code = ErrorNoCertificate, Message = "No encryption certificate to open the packages with" };

			Package[] waiting;
			lock (_Lock)
			{
				waiting = _Packages.Where(k => k.RcvEdrpou == p.Edrpou
						&& (string.IsNullOrEmpty(p.Dept) || string.IsNullOrEmpty(k.RcvDept) || k.RcvDept == p.Dept)
						&& k.AnsFileName == null
						&& (p.LastDocVer == null || k.DocVer > p.LastDocVer.Value))
					.OrderBy(k => k.DocVer).ToArray();
			}
			var page = waiting.Take(PageSize).ToArray();
			var docs = page.Select(k => _Document(k, p.ParseDocs)).ToArray();
			return new CommandRcvResult
			{
				Code = 0,
				HasMore = waiting.Length > page.Length,
				Docs = docs,
				LastDocVer = page.Length > 0 ? page[page.Length - 1].DocVer : p.LastDocVer
			};
		}

		static Document _Document(Package k, bool parse)
		{
			var document = new Document
			{
				DocType = DocType.TYPE_DOCUMENT,
				MsgDate = k.Received.ToString("yyyy-MM-dd HH:mm:ss"),
				FileName = k.FileName,
				Edrpou = k.Edrpou,
				Dept = k.Dept,
				RcvEdrpou = k.RcvEdrpou,
				RcvDept = k.RcvDept,
				MedocBody = k.MedocBody,
				MedocText = Encoding.UTF8.GetString(k.Xml),
				ImageBody = k.ImageBody,
				AttachmentBody = k.AttachmentBody,
				DocVer = k.DocVer,
				SignCheckCode = "0",
				ParseCode = "0"
			};
			if (parse)
				document.MedocDoc = new MedocDocument { Code = "0", Doc = XmlBody.Parse(k.Xml) };
			return document;
		}

		CommandRcvDocOKResult RcvDocOK(RcvDocOKInputParams p)
		{
			if (string.IsNullOrEmpty(p.Edrpou) || string.IsNullOrEmpty(p.FileName))
				return new CommandRcvDocOKResult { Code = ErrorParameters, Message = "Edrpou and FileName must be given" };
			if (string.IsNullOrEmpty(p.Cert) || string.IsNullOrEmpty(p.Key))
				return new CommandRcvDocOKResult { Code = ErrorNoCertificate, Message = "The recipient's encryption certificate and key are not given" };
			lock (_Lock)
			{
				var package = _Packages.FirstOrDefault(k => k.FileName == p.FileName && k.RcvEdrpou == p.Edrpou
					&& (string.IsNullOrEmpty(p.RcvEdrpou) || k.Edrpou == p.RcvEdrpou));
				if (package == null)
					return new CommandRcvDocOKResult { Code = ErrorNotFound, Message = "No package " + p.FileName + " for " + p.Edrpou };
				if (package.AnsFileName == null)
				{
					package.AnsFileName = p.Edrpou + "_" + Guid.NewGuid().ToString("N") + ".kvt";
					package.AnsDocVer = ++_DocVer;
				}
				string receipt = "<RECEIPT FILENAME=\"" + System.Security.SecurityElement.Escape(package.FileName) + "\" EDRPOU=\"" +
					System.Security.SecurityElement.Escape(p.Edrpou) + "\" RESULT=\"OK\" />";
				return new CommandRcvDocOKResult
				{
					Code = 0,
					AnsFileName = package.AnsFileName,
					Body = Convert.ToBase64String(Encoding.UTF8.GetBytes(receipt)),
					DocVer = package.AnsDocVer
				};
			}
		}

		static CommandP7sFromSignResult P7sFromSign(P7sFromSignParams p)
		{
			byte[] pack = _FromBase64(p.Body);
			if (pack == null || !SignedPack.TrySplit(pack, out byte[] content, out byte[] signature))
				return new CommandP7sFromSignResult { Code = ErrorNotSigned, Message = "Body is not a signed file" };
			return new CommandP7sFromSignResult
			{
				Code = 0,
				Body = Convert.ToBase64String(content),
				Signs = new[] { Convert.ToBase64String(signature) }
			};
		}

		/// <summary>The receipt's XML from its parameters (002's KvtMaker: the document's number, form, the two EDRPOU codes, its file, the
		/// receipt's kind, 180 KvtTypes, and the rejection's text).</summary>
		static CommandMakeKvtResult MakeKvt(MakeKvtInputParams p)
		{
			if (string.IsNullOrEmpty(p.Edrpou) || string.IsNullOrEmpty(p.FileName))
				return new CommandMakeKvtResult { Code = ErrorParameters, Message = "Edrpou of the sender or FileName of the document is not given" };
			var kvt = new System.Xml.Linq.XElement("KVT",
				new System.Xml.Linq.XElement("DOCNUM", p.DocNum ?? string.Empty),
				new System.Xml.Linq.XElement("CHARCODE", p.DocCharcode ?? string.Empty),
				new System.Xml.Linq.XElement("EDRPOU", p.Edrpou),
				new System.Xml.Linq.XElement("RCV_EDRPOU", p.RcvEdrpou ?? string.Empty),
				new System.Xml.Linq.XElement("FILENAME", p.FileName),
				new System.Xml.Linq.XElement("KVTTYPE", p.KvtType),
				new System.Xml.Linq.XElement("KVTTEXT", p.KvtText ?? string.Empty));
			return new CommandMakeKvtResult { Code = 0, Body = Convert.ToBase64String(Encoding.UTF8.GetBytes(kvt.ToString())) };
		}

		static T _Read<T>(string json) where T : new()
		{
			return JsonConvert.DeserializeObject<T>(json) ?? new T();
		}

		static byte[] _FromBase64(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			try { return Convert.FromBase64String(text); }
			catch (FormatException) { return null; }
		}

		static void _Write(HttpListenerResponse response, int status, object answer)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
			response.StatusCode = status;
			response.ContentType = "application/json; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.OutputStream.Close();
		}

		public void Dispose()
		{
			_Listener.Close();
		}
	}
}
