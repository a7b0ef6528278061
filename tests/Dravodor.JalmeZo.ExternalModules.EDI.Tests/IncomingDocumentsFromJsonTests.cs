using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using File = System.IO.File;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// The module reads incoming EDI documents from the provider's receive response; with
// EDI_DEBUG_INCOMING_DOCUMENTS_JSON_FOLDER set (ServerSession) it takes that response from a saved
// JSON file instead of the provider's service.
public class IncomingDocumentsFromJsonTests : IDisposable
{
	static readonly Assembly Module = typeof(Dravodor.JalmeZo.ExternalModules.EDI.ExternalModule).Assembly;
	readonly string _Folder = Path.Combine(Path.GetTempPath(), "edi-json-" + Guid.NewGuid().ToString("N"));

	public IncomingDocumentsFromJsonTests()
	{
		Directory.CreateDirectory(_Folder);
	}

	public void Dispose()
	{
		Directory.Delete(_Folder, true);
	}

	static object Department(string url)
	{
		// The department settings the downloader is given: only the provider's URL is used.
		var type = Module.GetType("Dravodor.JalmeZo.ExternalModules.EDI.Department.DepartmentInfo");
		var id = OIDs.NewOID();
		return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
			new object[] { id, "Department", "Organization", "12345678", url, null, null, null, null, null, false, id, id, id }, null);
	}

	object Perform()
	{
		var type = Module.GetType("Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader.IncomingDocumentsDownloaderForDebugJson");
		var downloader = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
			new object[] { _Folder, new HttpClient() }, null);
		try
		{
			return type.GetMethod("Perform").Invoke(downloader, new[] { Department("https://edi.example/api/"), null });
		}
		catch (TargetInvocationException ex)
		{
			throw ex.InnerException;
		}
	}

	static T Get<T>(object o, string name)
	{
		return (T)o.GetType().GetProperty(name).GetValue(o);
	}

	[Fact]
	public void ReceivedDocumentsAndReceiptsAreReadFromTheResponse()
	{
		string file = Path.Combine(_Folder, "rcv.json");
		File.WriteAllText(file, @"{
  ""Code"": 0, ""Message"": """", ""HasMore"": true, ""LastDocVer"": 17,
  ""Docs"": [
    { ""DocType"": ""1"", ""FileName"": ""doc_1.xml"", ""Edrpou"": ""87654321"", ""RcvEdrpou"": ""12345678"", ""MedocBody"": ""AQID"" },
    { ""DocType"": ""2"", ""FileName"": ""doc_0.xml"", ""AnsFileName"": ""kvt_0.xml"", ""Edrpou"": ""87654321"" }
  ]
}");

		var result = Perform();

		var documents = Get<Document[]>(result, "DocumentsForDownload");
		Assert.Equal(2, documents.Length);
		Assert.Equal("1", documents[0].DocType);
		Assert.Equal("doc_1.xml", documents[0].FileName);
		Assert.Equal("87654321", documents[0].Edrpou);
		Assert.Equal("AQID", documents[0].MedocBody);
		Assert.Equal("2", documents[1].DocType);
		Assert.Equal("kvt_0.xml", documents[1].AnsFileName);
		Assert.Equal(17L, Get<long>(result, "LastDocVer"));

		// The requests that follow (receipts, registration) go to the department's provider.
		var creds = Get<object>(result, "Creds");
		Assert.Equal("https://edi.example/api", Get<Request>(creds, "Request").URL);

		// The response is taken once: the file is put aside, and the next pass finds nothing.
		Assert.False(File.Exists(file));
		Assert.True(File.Exists(Path.ChangeExtension(file, ".bak")));
		Assert.Null(Get<Document[]>(Perform(), "DocumentsForDownload"));
	}

	[Fact]
	public void AResponseThatIsNoJsonIsNotTakenAway()
	{
		string file = Path.Combine(_Folder, "broken.json");
		File.WriteAllText(file, "<html>502 Bad Gateway</html>");

		Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => Perform());
		Assert.True(File.Exists(file));
	}

	[Fact]
	public void AResponseWithAnErrorCodeIsReportedAndNotTakenAway()
	{
		string file = Path.Combine(_Folder, "refused.json");
		File.WriteAllText(file, @"{ ""Code"": 3, ""Message"": ""No encryption certificate"" }");

		var error = Assert.ThrowsAny<Exception>(() => Perform());
		Assert.Contains("No encryption certificate", error.Message);
		Assert.True(File.Exists(file));
	}
}
