using System;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.BusinessLogic;
using Vchasno.Api;
using Xunit;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using OID = DS.OID;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using VchasnoSchema = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

// The module's reception task (TaskManager, ReceivingDocumentsTaskID) for a department that has the Vchasno integration enabled:
// the documents the service (the stand-in in stubs/Vchasno.Api) lists for the department's token become incoming documents in the
// department's Vchasno inbox folder, each with its file as an attachment, and are not taken twice.
[Collection("Module server")]
public class IncomingDocumentsJobTests
{
	readonly ModuleServer _Server;
	readonly string _Suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

	public IncomingDocumentsJobTests(ModuleServer server)
	{
		_Server = server;
		_Server.Start("Vchasno", "Dravodor.JalmeZo.ExternalModules.Vchasno");
	}

	/// <summary>A department of the business logic with the integration's settings (as the plug-in's settings form writes them).</summary>
	OID Department(string url, string token, out OID inbox)
	{
		var session = ModuleServer.Administrator();
		OID department = OIDs.NewOID();
		using (var businessLogic = (IBusinessLogic2)session.ExternalModulesManager.GetExternalModuleInterface("Business logic", "Business logic 2"))
			businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, "Vchasno " + _Suffix);
		inbox = session.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
			ObjectPropertyBuilder.Create(BL.Folder.Category.OID, PropertyTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create("Vchasno inbox " + _Suffix, PropertyTags.DisplayName));
		session.ObjectDataManager.SetProperties(department, new[] {
			ObjectPropertyBuilder.Create(true, VchasnoSchema.Settings.Attributes.IntegrationEnabled.Tag),
			ObjectPropertyBuilder.Create(url, VchasnoSchema.Settings.Attributes.URL.Tag),
			ObjectPropertyBuilder.Create(token, VchasnoSchema.Settings.Attributes.Token.Tag),
			ObjectPropertyBuilder.Create(inbox, VchasnoSchema.Department.Attributes.VchasnoInboxFolder.Tag) });
		return department;
	}

	static OID[] Received(OID inbox, string id)
	{
		var restriction = new TableRestrictionHelper(resAND.ConstVal,
			new PropertyRestrictionHelper(VchasnoSchema.BaseDocumentIncoming.Attributes.IDDocument.Tag, id, relopEQ.ConstVal));
		return ModuleServer.Administrator().ObjectDataManager.GetChildren(new[] { inbox }, new[] { BL.Folder.Attributes.Documents.Tag }, restriction) ?? new OID[0];
	}

	static void Receive()
	{
		using (var tasks = (ITaskExecutor)ModuleServer.Administrator().ExternalModulesManager.GetExternalModuleInterface("Vchasno", typeof(ITaskExecutor).FullName))
			tasks.Execute(VchasnoSchema.DocumentsTask.ReceivingDocumentsTaskID);
	}

	string _OutputEnd()
	{
		string output = _Server.Server.Output;
		return output.Substring(Math.Max(0, output.Length - 6000));
	}

	// The task makes each document's attachment (DocumentsTask._CreateAttach) and writes its body with
	// UpdateBinaryStream(attachment, PR_ATTACH_DATA_BIN, ReadAndWrite) right after creating it, then keeps the taken IDs in the
	// department's PR_CONVERSATION_INDEX the same way (119 makes the empty value of such a property when it opens it).
	[Fact]
	public void TheServicesIncomingDocumentsBecomeDocumentsOfTheDepartmentsInbox()
	{
		using (var service = new VchasnoService("token-" + _Suffix))
		{
			ServiceDocument act = service.Add(new ServiceDocument { Title = "Act " + _Suffix, Extension = ".txt", Type = "Act", Number = "A-" + _Suffix,
				Content = Encoding.UTF8.GetBytes("Act of delivery " + _Suffix) });
			ServiceDocument invoice = service.Add(new ServiceDocument { Title = "Invoice " + _Suffix, Extension = ".txt", Number = "I-" + _Suffix,
				Content = Encoding.UTF8.GetBytes("Invoice " + _Suffix) });
			ServiceDocument contract = service.Add(new ServiceDocument { Title = "Contract " + _Suffix, Extension = ".txt",
				Content = Encoding.UTF8.GetBytes("Contract " + _Suffix) });
			OID inbox;
			Department(service.Url, service.Token, out inbox);

			Receive();

			var session = ModuleServer.Administrator();
			OID[] received = Received(inbox, act.Id);
			Assert.True(received.Length == 1, "Received " + received.Length + "; the service was asked: " + string.Join(", ", service.Requests) + "\nThe server's output (end):\n" + _OutputEnd());
			ObjectProperty[] props = session.ObjectDataManager.GetProperties(received[0], PropertyTags.DisplayName,
				VchasnoSchema.BaseDocumentIncoming.Attributes.RegNumberSource.Tag, VchasnoSchema.BaseDocumentIncoming.Attributes.File.Tag);
			Assert.Equal("Act: Act " + _Suffix, props[0].Value.GetstrVal());
			Assert.Equal("A-" + _Suffix, props[1].Value.GetstrVal());
			Assert.True(props[2].PropertyTag.IsEquals(VchasnoSchema.BaseDocumentIncoming.Attributes.File.Tag), "The document has no file");
			Assert.Equal("Act " + _Suffix + ".txt", session.ObjectDataManager.GetProperties(props[2].Value.GetoidVal(), PropertyTags.DisplayName)[0].Value.GetstrVal());
			Assert.Equal("Act of delivery " + _Suffix, Encoding.UTF8.GetString(session.ObjectDataManager.GetProperties(props[2].Value.GetoidVal(),
				Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN)[0].Value.GetbinVal()));
			// The listing came in pages (next_cursor): the third document as well.
			Assert.Single(Received(inbox, invoice.Id));
			Assert.Single(Received(inbox, contract.Id));

			// A second run takes none of them again.
			Receive();
			Assert.Single(Received(inbox, act.Id));
			Assert.Single(Received(inbox, contract.Id));
		}
	}

	// An amount under one hryvnia comes as one or two digits of kopecks: "5" is 0.05, stored as a currency value of 500.
	[Fact]
	public void AnAmountOfAFewKopecksIsStoredAsHundredths()
	{
		using (var service = new VchasnoService("token-" + _Suffix))
		{
			ServiceDocument act = service.Add(new ServiceDocument { Title = "Act " + _Suffix, Extension = ".txt", Amount = "5",
				Content = Encoding.UTF8.GetBytes("Act " + _Suffix) });
			OID inbox;
			Department(service.Url, service.Token, out inbox);

			Receive();

			OID[] received = Received(inbox, act.Id);
			Assert.True(received.Length == 1, "Received " + received.Length + "\nThe server's output (end):\n" + _OutputEnd());
			ObjectProperty[] props = ModuleServer.Administrator().ObjectDataManager.GetProperties(received[0], VchasnoSchema.BaseDocumentIncoming.Attributes.Amount.Tag);
			Assert.Equal(500L, props[0].Value.GetcurVal());
		}
	}

	// A signature the archive keeps in a subfolder is left unsorted, and the document is still received.
	[Fact]
	public void AnArchiveWithAFileInASubfolderIsStillReceived()
	{
		using (var service = new VchasnoService("token-" + _Suffix))
		{
			var act = new ServiceDocument { Title = "Act " + _Suffix, Extension = ".txt", Content = Encoding.UTF8.GetBytes("Act " + _Suffix) };
			act.Signatures["signatures/Act " + _Suffix + ".txt.p7s"] = new byte[] { 0x30, 0x00 };
			service.Add(act);
			OID inbox;
			Department(service.Url, service.Token, out inbox);

			Receive();

			OID[] received = Received(inbox, act.Id);
			Assert.True(received.Length == 1, "Received " + received.Length + "\nThe server's output (end):\n" + _OutputEnd());
		}
	}

	[Fact]
	public void ATokenTheServiceRefusesReceivesNothing()
	{
		using (var service = new VchasnoService("token-" + _Suffix))
		{
			ServiceDocument act = service.Add(new ServiceDocument { Title = "Act " + _Suffix, Extension = ".txt", Content = Encoding.UTF8.GetBytes("Act " + _Suffix) });
			OID inbox;
			Department(service.Url, "wrong-" + _Suffix, out inbox);

			Receive();

			// The listing was refused (403) and the department's run ended there: no archive was asked for, no document made.
			Assert.Contains(service.Requests, r => r.StartsWith("GET /api/v2/incoming-documents?date_created_from="));
			Assert.DoesNotContain(service.Requests, r => r.Contains("/archive"));
			Assert.Empty(Received(inbox, act.Id));
		}
	}
}
