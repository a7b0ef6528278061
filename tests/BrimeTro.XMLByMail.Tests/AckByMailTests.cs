using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using BrimeTro.XMLByMail;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Xunit;
using Header = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header;

public class AckByMailTests : IDisposable
{
	readonly string _Dir = Path.Combine(Path.GetTempPath(), "xml-by-mail-" + Guid.NewGuid().ToString("N"));

	public AckByMailTests() { Directory.CreateDirectory(_Dir); }

	public void Dispose() { Directory.Delete(_Dir, true); }

	// The receipt is prepared without the server: the object data manager below fails on any call.
	static AckManager Manager()
	{
		var noServer = new Fake<IObjectDataManager>((name, args) => throw new NotSupportedException(name)).Object;
		return new AckManager("5.0", noServer, "ORG-1", "First", "Dept A", "SYS-1", "ORG-2", "Second", "Dept B");
	}

	// A delivery receipt goes by mail as an XML attachment: the XML is written to the temporary folder first,
	// then the mail is made in the session (here none, so the mail step stops at its session check).
	[Fact]
	public void DeliveryReceiptIsWrittenAsXmlBeforeTheMailIsMade()
	{
		Header receipt = Manager().PrepareDelivered("MSG-9");

		var error = Assert.Throws<ArgumentNullException>(() => new AckSendByEmail().SendDocument(null, receipt, _Dir, "clerk@example.org", "Letter 5"));

		Assert.Equal("userSession", error.ParamName);
		Header sent = Header.Deserialize(Path.Combine(_Dir, "ack.document." + receipt.msg_id + ".xml"));
		Assert.Equal(Ack_type.Delivered, sent.Acknowledgement.ack_type);
		Assert.Equal("MSG-9", sent.Acknowledgement.msg_id);
		Assert.Equal("MOREQ", sent.standart);
		Assert.Equal("Dept A", sent.from_department);
		Assert.Equal("Dept B", sent.to_department);
		Assert.Equal("ORG-2", sent.to_org_id);
	}

	[Fact]
	public void OnlyReceiptsAreSentThisWay()
	{
		var document = new Header("ORG-1", "First", "SYS-1");
		new DocumentPreparer(document).PrepareDocument(null);

		Assert.Throws<ArgumentException>(() => new AckSendByEmail().SendDocument(null, document, _Dir, "clerk@example.org", "Letter 5"));
		Assert.Empty(Directory.GetFiles(_Dir));
	}

	// A mail made in the Outbox is a message: the object data manager below keeps what it is created with, then fails.
	[Fact]
	public void AMailIsCreatedAsAMessage()
	{
		DS.ObjectProperty[] created = null;
		var data = new Fake<IObjectDataManager>((name, args) => { created = (DS.ObjectProperty[])args[3]; throw new NotSupportedException(name); }).Object;
		var messaging = new Fake<Dravodor.JalmeZo.ApplicationServer.Messaging.IManager>((name, args) => new DS.OID()).Object;
		var transactions = new Fake<Dravodor.JalmeZo.ApplicationServer.ITransactionManager>((name, args) => null).Object;
		var session = new Fake<Dravodor.JalmeZo.ApplicationServer.ISession>((name, args) => name == "get_ObjectDataManager" ? data
			: name == "get_MessagingManager" ? messaging : name == "get_TransactionManager" ? (object)transactions : DateTime.UtcNow).Object;

		Assert.Throws<NotSupportedException>(() => new MailSend(session).CreateEmail("Ack", "text", new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription[1]));

		var type = Array.Find(created, p => p.PropertyTag.Equals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));
		Assert.Equal((int)Dravodor.JalmeZo.ApplicationServer.Messaging.ObjectType.Message, type.Value.GetlVal());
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
