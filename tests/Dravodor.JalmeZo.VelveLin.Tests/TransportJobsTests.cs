using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using Dravodor.GalviNor.Provider;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Xunit;

// Jobs of the VelveLin transport (230) that run without the application server or GalviNor: the
// inbound polling filter, the report headers file handed to the FPK processor, the sender check,
// and the account rules its account manager (170) applies before anything reaches the router.
public class TransportJobsTests
{
	static readonly Assembly Module = typeof(Dravodor.JalmeZo.VelveLin.ExternalModule).Assembly;

	static object Invoke(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
	}

	// An OutboundMessageProcessor without a transport site: the two steps below use none of its state.
	static object OutboundProcessor()
	{
		return FormatterServices.GetUninitializedObject(Module.GetType("Dravodor.JalmeZo.VelveLin.OutboundMessageProcessor", true));
	}

	static object BoxesStatus(DateTime snapshot, params string[] boxes)
	{
		return Activator.CreateInstance(Module.GetType("Dravodor.JalmeZo.VelveLin.BoxesStatus.BoxesMessageStatus", true),
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { snapshot, boxes }, null);
	}

	[Fact]
	public void PollingVisitsOnlyBoxesWithQueuedMessages()
	{
		var status = BoxesStatus(new DateTime(2024, 5, 1, 10, 5, 0), "BOX1");
		Assert.True((bool)Invoke(status, "BoxHasMessages", "BOX1"));
		Assert.False((bool)Invoke(status, "BoxHasMessages", "BOX2"));
		Assert.False((bool)Invoke(status, "BoxHasMessages", "box1"));
	}

	[Fact]
	public void EveryBoxIsPolledFromMinute15To18()
	{
		var status = BoxesStatus(new DateTime(2024, 5, 1, 10, 16, 0), "BOX1");
		Assert.True((bool)Invoke(status, "BoxHasMessages", "BOX2"));
		Assert.False((bool)Invoke(BoxesStatus(new DateTime(2024, 5, 1, 10, 19, 0), null), "BoxHasMessages", "BOX2"));
	}

	[Fact]
	public void ReportHeadersAreWrittenAsProcessorKeys()
	{
		string nl = Environment.NewLine;
		string path = (string)Invoke(OutboundProcessor(), "_GetHeadersFilePath", "Subject: Hi: there" + nl + "X-Fpk-Id: 42" + nl + "no colon" + nl);
		try
		{
			Assert.Equal(new[] { "Subject= Hi: there", "X-Fpk-Id= 42", "no colon" }, File.ReadAllLines(path));
		}
		finally
		{
			Directory.Delete(Path.GetDirectoryName(path), true);
		}
	}

	[Fact]
	public void NoReportHeadersGiveNoFile()
	{
		Assert.Equal(string.Empty, (string)Invoke(OutboundProcessor(), "_GetHeadersFilePath", ""));
		Assert.Equal(string.Empty, (string)Invoke(OutboundProcessor(), "_GetHeadersFilePath", new object[] { null }));
	}

	[Fact]
	public void SenderAddressesCompareWithoutDisplayNameAndCase()
	{
		var processor = OutboundProcessor();
		Assert.True((bool)Invoke(processor, "_IsAddressesEquals", "Ivanov I. <BOX1@HOST.UA>", " box1@host.ua "));
		Assert.False((bool)Invoke(processor, "_IsAddressesEquals", "Ivanov I. <box1@host.ua>", "box2@host.ua"));
	}

	[Fact]
	public void AccountNamesKeepOnlyLatinLettersDigitsAndUnderscore()
	{
		var manager = new AccountManager();
		Assert.Equal("IVANOV_2", manager.MakeValidGalviNorAccountName("IVANOV_2"));
		Assert.Equal("_______Ivan_2_a_b", manager.MakeValidGalviNorAccountName("Петров Ivan-2/a:b"));
		Assert.Null(manager.MakeValidGalviNorAccountName(null));
	}

	[Fact]
	public void NewAccountDataIsKeyedForTheRouter()
	{
		var account = new AccountInformation { Name = "BOX1", DisplayName = "Ivanov; I.=x", FirstName = "Ivan", SurName = "Ivanov", Phone = "123", Room = "7" };
		var props = new Dictionary<string, string>();
		AccountManager.PrepareBaseAccountData(account, AccountInformation.Fields.Name | AccountInformation.Fields.DisplayName
			| AccountInformation.Fields.FirstName | AccountInformation.Fields.SurName | AccountInformation.Fields.Phone, props);

		// Name is the box itself and Room is not asked for; the router's ';' and '=' cannot stand in a value.
		Assert.Equal(4, props.Count);
		Assert.Equal("Ivanov  I. x", props[RouterAccountKeys.FullName]);
		Assert.Equal("Ivan", props[RouterAccountKeys.FirstName]);
		Assert.Equal("Ivanov", props[RouterAccountKeys.SurName]);
		Assert.Equal("123", props[RouterAccountKeys.Phone]);
	}

	[Fact]
	public void NameWithAStrayClosingBracketDoesNotStopTheList()
	{
		var context = Activator.CreateInstance(Module.GetType("Dravodor.JalmeZo.VelveLin.AddressBookContext", true), true);
		var args = new object[] { new[] { "Sales > Ivanov <PN:IVANOV/ORG:HQ", "Petrov <PN:PETROV/ORG:HQ>" }, null };
		var resolved = (bool[])Invoke(context, "ResolveNames", args);

		Assert.True(resolved[1]);
		var petrov = ((Array)args[1]).GetValue(1);
		Assert.Equal("PN:PETROV/ORG:HQ", (string)petrov.GetType().GetProperty("Address").GetValue(petrov));
	}

	// A transport site or provider that answers each member by name; a thrown answer is thrown to the caller.
	class Stand : RealProxy
	{
		readonly Func<string, object> _Answer;
		public Stand(Type type, Func<string, object> answer) : base(type) { _Answer = answer; }
		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage)msg;
			try { return new ReturnMessage(_Answer(call.MethodName), null, 0, call.LogicalCallContext, call); }
			catch (Exception x) { return new ReturnMessage(x, call); }
		}
	}

	[Fact]
	public void RecipientsAreToldWhenTheTransportServerIsNotRunning()
	{
		var ctor = Module.GetType("Dravodor.JalmeZo.VelveLin.OutboundMessageProcessor", true).GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)[0];
		var args = ctor.GetParameters();
		var site = new Stand(args[0].ParameterType, name =>
		{
			if (name == "get_MailMessage") throw new COMException("The RPC server is unavailable.", unchecked((int)0x800706BA));
			return null;
		}).GetTransparentProxy();
		var provider = new Stand(args[1].ParameterType, name => name == "get_AddressTypes" ? new[] { "FMAIL" } : null).GetTransparentProxy();
		var processor = ctor.Invoke(new[] { site, provider, new Stand(args[2].ParameterType, name => null).GetTransparentProxy() });
		var recipient = new RecipientAddressDescription("BOX1", "FMAIL", "Ivanov");

		Invoke(processor, "SendFPK", null, new[] { recipient });
		Assert.False(string.IsNullOrEmpty(recipient.ReportText));
	}

	[Fact]
	public void DelegatesUpdateAfterDisposeDoesNothing()
	{
		var controller = (IDisposable)FormatterServices.GetUninitializedObject(Module.GetType("Dravodor.JalmeZo.VelveLin.DelegatesSynchronization.Controller", true));
		controller.Dispose();
		Invoke(controller, "UpdateDelegates", new object[] { new DS.OID[0] });
	}
}
