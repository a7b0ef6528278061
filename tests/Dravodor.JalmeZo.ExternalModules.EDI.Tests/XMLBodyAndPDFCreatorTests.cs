using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc.Multiside;
using Newtonsoft.Json.Linq;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// A document is sent by asking the provider's MakeXMLDoc to build it from the fields the module gives.
public class XMLBodyAndPDFCreatorTests
{
	static readonly Assembly Module = typeof(Dravodor.JalmeZo.ExternalModules.EDI.ExternalModule).Assembly;
	const string Prefix = "Dravodor.JalmeZo.ExternalModules.EDI.";

	static object Create(string type, params object[] args)
	{
		return Activator.CreateInstance(Module.GetType(Prefix + type), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
	}

	static object Stub(Type type, object answer)
	{
		return new Fake(type, answer).GetTransparentProxy();
	}

	// Answers every call to an interface of the module with one value.
	class Fake : RealProxy
	{
		readonly object _Answer;

		public Fake(Type type, object answer) : base(type) { _Answer = answer; }

		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			return new ReturnMessage(_Answer, null, 0, call.LogicalCallContext, call);
		}
	}

	// The provider's service: keeps the request and answers that the document was made.
	class Service : HttpMessageHandler
	{
		public string Request;

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			Request = await request.Content.ReadAsStringAsync();
			return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(@"{ ""Code"": 0, ""Body"": ""PD94"", ""Pdf"": ""JVBE"" }") };
		}
	}

	[Fact]
	public void ADocumentOnItsOwnTemplateIsMadeForTheCounterparty()
	{
		var service = new Service();
		var documentID = OIDs.NewOID();
		var obj = Stub(typeof(IObjectDataManager), null);
		var document = Create("Document.DocumentProperties", documentID, "Act", "", "12345678", "1", "J1201", new string[0], false, "", "", "");
		var creator = Create("Queue.Sender.Make.XMLBodyAndPDFCreator", obj,
			Stub(Module.GetType(Prefix + "Document.IDocumentPropertiesFactory"), document),
			Stub(Module.GetType(Prefix + "Queue.Sender.IDatasetCreator"), null), // no dataset of its own
			Create("Document.B64.B64FileBody", obj), Create("Queue.Sender.Logger.SenderLogger"), new HttpClient(service));
		var department = Create("Department.DepartmentInfo", documentID, "Department", "Organization", "12345678", "https://edi.example/api/",
			null, null, null, null, null, false, documentID, documentID, documentID);

		var result = creator.GetType().GetMethod("CreateXMLBodyAndPDFForSend").Invoke(creator, new[] {
			new[] { new RouteSide { Edrpou = "87654321", Name = "Counterparty" } }, documentID, OIDs.Unspecified, false, null, department, null });

		Assert.Equal(0, result.GetType().GetProperty("Code").GetValue(result));
		var request = JObject.Parse(service.Request);
		Assert.Equal("12345678", (string)request["Edrpou"]);
		Assert.Equal("87654321", (string)request["Tables"]["0"][0]["SIDE_EDRPOU_K"]);
	}
}
