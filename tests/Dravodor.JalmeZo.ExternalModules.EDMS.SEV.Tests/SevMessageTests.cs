using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.HeaderLoader;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject;
using Xunit;
using Header = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header;

public class SevMessageTests : IDisposable
{
	readonly string _Dir = Path.Combine(Path.GetTempPath(), "sev-tests-" + Guid.NewGuid().ToString("N"));

	public SevMessageTests() { Directory.CreateDirectory(_Dir); }

	public void Dispose() { Directory.Delete(_Dir, true); }

	string MakeFile(string name, byte[] content)
	{
		string path = Path.Combine(_Dir, name);
		File.WriteAllBytes(path, content);
		return path;
	}

	// An outgoing document packet: prepared, given its files, put into the MOREQ standard, written and read back.
	[Fact]
	public void OutgoingDocumentIsWrittenInTheMoreqStandardAndReadBack()
	{
		var message = new Header("ORG-1", "First organization", "SYS-1") { to_org_id = "ORG-2", to_organization = "Second organization" };
		new DocumentPreparer(message).PrepareDocument("2.5");
		message.Document.AddFiles(new[] { MakeFile("letter.pdf", new byte[] { 1, 2, 3, 250 }), MakeFile("annex.txt", new byte[] { 65, 66 }) });
		new MOREQ_OBTELIX("7.1") { FromDepartment = "Chancellery" }.ApplyStandart(message);
		string xml = Path.Combine(_Dir, "packet.xml");
		message.Serialize(xml);

		Header read = Header.Deserialize(xml);

		Assert.Equal("MOREQ", read.standart);
		Assert.Equal("1.0", read.version);
		Assert.Equal("WEB_FD", read.to_system);
		Assert.Equal("Chancellery", read.from_department);
		Assert.Equal(message.msg_id, read.msg_id);
		Assert.Equal("ORG-1", read.from_org_id);
		Assert.Equal("ORG-2", read.to_org_id);
		Assert.Equal(MsgType.Document, read.msg_type);
		Assert.Equal(ConfidentFlag.NonRestrictedAccess, read.Document.Confident.flag);
		Assert.Equal("7.1", read.Expansion.exp_ver);
		Assert.Equal(DocumentPreparer.COMPANY, read.Expansion.organization);
		Assert.Equal(new[] { "letter.pdf", "annex.txt" }, read.Document.DocTransfer.Select(f => f.file_name));
		Assert.Equal(new byte[] { 1, 2, 3, 250 }, read.Document.DocTransfer[0].Value);
		Assert.Equal(".txt", read.Document.DocTransfer[1].type);
	}

	[Fact]
	public void MoreqStandardNeedsTheProductVersion()
	{
		Assert.Throws<ArgumentNullException>(() => new MOREQ_OBTELIX(""));
	}

	// A received packet names its files; the names are later used as local file names, so path characters go.
	[Fact]
	public void ReceivedFileNamesCannotLeaveTheFolder()
	{
		string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
			+ "<Header standart=\"1207\" version=\"1.5\" time=\"2024-03-01T10:00:00\" msg_id=\"M1\" msg_type=\"1\" from_org_id=\"A\" to_org_id=\"B\">"
			+ "<Document idnumber=\"7\" type=\"1\" kind=\"Letter\">"
			+ "<DocTransfer file_name=\"../../etc/passwd\" description=\"sub/dir.doc\" idnumber=\"1\">AQID</DocTransfer>"
			+ "</Document></Header>";
		using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
		{
			Header read = Header.Deserialize(stream);
			DocTransfer file = read.Document.DocTransfer.Single();
			Assert.DoesNotContain("/", file.file_name);
			Assert.DoesNotContain("/", file.description);
			Assert.Equal(new byte[] { 1, 2, 3 }, file.Value);
		}
	}

	// A large packet: its files are taken out to disk and the packet kept without them; then put back from disk.
	[Fact]
	public void PacketFilesAreExtractedToDiskAndPutBack()
	{
		var message = new Header("ORG-1", "First", "SYS-1");
		new DocumentPreparer(message).PrepareDocument(null);
		message.Document.DocTransfer = new[]
		{
			new DocTransfer { idnumber = "F1", file_name = "one.bin", description = "one.bin", Value = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray() },
			new DocTransfer { idnumber = "F2", file_name = "two.txt", description = "two.txt", Value = new byte[] { 9, 8, 7 } },
		};
		string xml = Path.Combine(_Dir, "big.xml");
		message.Serialize(xml);
		string filesDir = Directory.CreateDirectory(Path.Combine(_Dir, "files")).FullName;

		var unpack = new HeaderEcoMemoryLoader(xml) { ResultFilesFolder = filesDir };
		unpack.Process();

		Assert.Equal(Path.Combine(_Dir, "big.processed.xml"), unpack.ResultXMLFileName);
		Assert.Equal(new[] { "F1", "F2" }, unpack.ResultFiles.Select(f => f.IDNumber));
		Assert.Equal(message.Document.DocTransfer[0].Value, File.ReadAllBytes(Path.Combine(filesDir, "one.bin")));
		Header light = Header.Deserialize(unpack.ResultXMLFileName);
		Assert.All(light.Document.DocTransfer, f => Assert.True(f.Value == null || f.Value.Length == 0));
		unpack.FillPreloadedFiles(light);
		Assert.Equal(Path.Combine(filesDir, "two.txt"), light.Document.DocTransfer[1].PreloadedFileName);

		var repack = new HeaderEcoMemoryLoader(unpack.ResultXMLFileName) { UploadFilesFromDiskMode = true, DontExtractFiles = true };
		repack.AddFilePathInfo(Path.Combine(filesDir, "one.bin"));
		repack.AddFilePathInfo(Path.Combine(filesDir, "two.txt"));
		repack.Process();

		Header full = Header.Deserialize(repack.ResultXMLFileName);
		Assert.Equal(message.Document.DocTransfer[0].Value, full.Document.DocTransfer[0].Value);
		Assert.Equal(new byte[] { 9, 8, 7 }, full.Document.DocTransfer[1].Value);
	}

	// A packet with a default namespace and a CDATA text is copied whole when its files are taken out.
	[Fact]
	public void PacketWithNamespaceAndCDataIsCopiedWhole()
	{
		string xml = MakeFile("ns.xml", System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>"
			+ "<Header xmlns=\"urn:sev\" xmlns:x=\"urn:x\" msg_id=\"M1\"><x:Note><![CDATA[a < b]]></x:Note>"
			+ "<DocTransfer file_name=\"one.bin\" idnumber=\"F1\">AQID</DocTransfer></Header>"));

		var unpack = new HeaderEcoMemoryLoader(xml);
		unpack.Process();

		var doc = new System.Xml.XmlDocument();
		doc.Load(unpack.ResultXMLFileName);
		Assert.Equal("urn:sev", doc.DocumentElement.NamespaceURI);
		Assert.Equal("a < b", doc.DocumentElement["Note", "urn:x"].InnerText);
		Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(_Dir, "one.bin")));
	}

	[Fact]
	public void PuttingBackAFileThatIsNowhereFails()
	{
		var message = new Header("ORG-1", "First", "SYS-1");
		new DocumentPreparer(message).PrepareDocument(null);
		message.Document.DocTransfer = new[] { new DocTransfer { idnumber = "F1", file_name = "gone.bin" } };
		string xml = Path.Combine(_Dir, "light.xml");
		message.Serialize(xml);

		var repack = new HeaderEcoMemoryLoader(xml) { UploadFilesFromDiskMode = true, DontExtractFiles = true };
		Assert.Throws<ApplicationException>(() => repack.Process());
	}

	// Receipts are made without the server: the object data manager below fails on any call.
	static IObjectDataManager NoServer()
	{
		return new Fake<IObjectDataManager>((name, args) => throw new NotSupportedException(name)).Object;
	}

	[Fact]
	public void RegistrationReceiptCarriesTheNumberAndDateAndIsReadBack()
	{
		var manager = new AcknowledgementManager(NoServer(), "ORG-2", "Second", "SYS-2", "ORG-1", "First", null)
		{
			OBTELIXStandartApplier = new MOREQ_OBTELIX("3.0"),
			FromDepartment = "Registry",
		};
		Header receipt = manager.PrepareRegistered("MSG-1", new DateTime(2024, 3, 5), "15/2");
		string xml = Path.Combine(_Dir, "ack.xml");
		receipt.Serialize(xml);

		Header read = Header.Deserialize(xml);

		Assert.Equal(MsgType.Acknowledgement, read.msg_type);
		Assert.Equal("MOREQ", read.standart);
		Assert.Equal("Registry", read.from_department);
		Assert.Equal("ORG-1", read.to_org_id);
		Assert.Equal(Ack_type.Registered, read.Acknowledgement.ack_type);
		Assert.Equal("MSG-1", read.Acknowledgement.msg_id);
		Assert.Equal("15/2", read.Acknowledgement.RegNumber.Value);
		Assert.Equal(new DateTime(2024, 3, 5), read.Acknowledgement.RegNumber.regdate);
		Assert.Equal("OK", read.Acknowledgement.AckResult.Single().errortext);
	}

	[Fact]
	public void ReceiptNeedsBothOrganizationsUnlessValidationIsOff()
	{
		var manager = new AcknowledgementManager(NoServer(), null);
		Assert.Throws<ArgumentException>(() => manager.PrepareDelivered("MSG-1"));

		manager.DontValidateSEVParameters = true;
		Header receipt = manager.PrepareRejected("MSG-1", "Wrong addressee");
		Assert.Equal(Ack_type.Rejected, receipt.Acknowledgement.ack_type);
		Assert.Equal("Wrong addressee", receipt.Acknowledgement.AckResult.Single().errortext);
	}

	[Fact]
	public void DraftActStageCloseReportsTheStateRegistrationOnTheLastStage()
	{
		var manager = new AcknowledgementManager(NoServer(), "ORG-2", "Second", "SYS-2", "ORG-1", "First", null);
		var draft = new NPADocument { NPAGuid = "G-1", Name = "On roads", Description = "Draft act", Stage = 2, TypeCode = "LAW", URN = "urn:1" };

		Assert.Throws<ArgumentNullException>(() => manager.PrepareNPAStageClose(draft, 3, null, new DateTime(2024, 4, 1)));

		Header receipt = manager.PrepareNPAStageClose(draft, 3, "R-77", new DateTime(2024, 4, 1));
		string xml = Path.Combine(_Dir, "npa.xml");
		receipt.Serialize(xml);
		LegalActApproval act = Header.Deserialize(xml).Expansion.LegalAct;

		Assert.Equal(receipt.msg_id, receipt.Acknowledgement.msg_id);
		Assert.Equal("G-1", act.GUID);
		Assert.Equal("3", act.Stage);
		Assert.Equal(LegalActApproval.IS_CLOSE_STAGE, act.IsCloseStage);
		Assert.Equal("R-77", act.StateRegNum);
		Assert.NotNull(act.StateRegDate);
		Assert.Null(act.IsCreate);
	}

	class Fake<T> : RealProxy
	{
		readonly Func<string, object[], object> _Handler;

		public Fake(Func<string, object[], object> handler) : base(typeof(T)) { _Handler = handler; }

		public T Object { get { return (T)GetTransparentProxy(); } }

		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			return new ReturnMessage(_Handler(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
		}
	}
}
