using System;
using System.IO;
using System.Linq;
using System.Net;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using AccountOptions = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccountOptions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.User;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>
	/// The library modules whose categories the web modules 121, 017 and 169 show, started in the server's embedded loader as the
	/// administration console starts them: the document discussion module (082, deployed in the server's EM folder), the EDI module
	/// (002) and the Vchasno module (190); each imports its embedded schema (categories, operators' groups) as it starts. Before them the
	/// document routing module (040), which the discussion starts and sends its notification tasks through, beside the business logic (134).
	/// </summary>
	public sealed class SchemaModules : IDisposable
	{
		const string Discussion = "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion";
		const string Routing = "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments";
		const string BusinessLogic = "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module";
		const string Edms = "Dravodor.JalmeZo.ExternalModules.EDMS.Components";

		readonly string _BusinessLogicUrl;

		public SchemaModules()
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				// The modules start the modules they name when those are registered (090's ExternalModuleHelper: discussion "EDMS.RoutingDocuments",
				// EDI and Vchasno "Digital signature"); on the shared test database other jobs leave such module programs registered but no
				// longer running: these run without them.
				foreach (ExternalModuleInformation left in administrator.ExternalModulesManager.GetExternalModules())
					if (left.Status != ExternalModuleInformation.StatusEnum.Started)
						administrator.ExternalModulesManager.UnregisterExternalModule(left.ObjectID);
				// The document routing module (040), whose notification tasks the discussion sends to its recipients. Its caches subscribe to the
				// business logic's persistent events (034's EventControllerBase), which 134 hands only to callers in its own process (its
				// ServerSession.GetInterface): as deployed, both run in the server's embedded loader. The site's 134 program is started again in Dispose.
				_BusinessLogicUrl = administrator.ExternalModulesManager.GetExternalModules().First(m => m.UniqueName == "Business logic").URL;
				SiteWithServer.StartPackage(administrator, BusinessLogic);
				// The EDMS module (034), which a registrable document's card asks for its project state.
				SiteWithServer.StartPackage(administrator, Edms);
				SiteWithServer.StartPackage(administrator, Routing);
				SiteWithServer.StartPackage(administrator, Discussion);
				SiteWithServer.StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.EDI");
				SiteWithServer.StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.Vchasno");
			}
		}

		public void Dispose()
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				IManager modules = administrator.ExternalModulesManager;
				modules.StopExternalModule(modules.GetExternalModules().First(m => m.UniqueName == "EDMS.RoutingDocuments").ObjectID);
				modules.StopExternalModule(modules.GetExternalModules().First(m => m.UniqueName == "EDMS").ObjectID);
				SiteWithServer.StartPackage(administrator, BusinessLogic, _BusinessLogicUrl);
			}
		}
	}

	/// <summary>
	/// The web modules of the library modules' categories, on a document of each category put in the root folder for a user of the
	/// modules' operators' groups: the discussion panel (121), the EDI forms (017) and the Vchasno forms (169) of the document's card.
	/// </summary>
	[Collection("Site")]
	public partial class SchemaModulePagesTests : IClassFixture<SchemaModules>
	{
		static readonly DS.OID EDIOperators = OIDs.FromString("000000005D9F1C7E832C493E8CEB2B5BA639113E");
		static readonly DS.OID VchasnoOperators = OIDs.FromString("000000006346E89EACA84AF0AF405D91D311142B");
		// 040's executor template (Schemas.Templates.Objects.Employee.Executor.Minimal.xml) and the employee's incoming tasks folder (096 PropertyTags.User_TaskSubsystem).
		static readonly DS.OID ExecutorTemplate = OIDs.FromString("000000040D69CE6A31DB4090982779BA914A66E3");
		static readonly DS.TPropertyTag TaskInbox = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x818F0F00");

		readonly SiteWithServer _Site;

		readonly DS.OID _User;

		/// <summary>The site's user, made a member of the EDI and Vchasno operators' groups (the modules' schemas hold them).</summary>
		public SchemaModulePagesTests(SiteWithServer site, SchemaModules modules)
		{
			_Site = site;
			using (ISession session = _Site.UserSession())
				_User = session.AccessControlManager.RoleManager.ActAsUserOID;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				foreach (DS.OID group in new[] { EDIOperators, VchasnoOperators })
					if (!administrator.AccessControlManager.UserManagment.IsUserInGroup(_User, group))
						administrator.AccessControlManager.GroupManagment.AddUsers(group, _User);
		}

		/// <summary>A document of the named category in the root folder, open to the site's user.</summary>
		internal DS.OID _Document(string category)
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID document = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(administrator.ObjectDataManager.CategoriesManager.FindCategories(category)[0], ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(category + " " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName));
				administrator.ObjectDataManager.AccessControlManager.SetACL(document, _User, ACL.AllAllowed, ACL.Fields.All);
				return document;
			}
		}

		static void _Shows(SiteResponse response, params string[] markup)
		{
			Assert.True(response.Status == HttpStatusCode.OK, response.Status + "\n" + response.Text);
			Assert.DoesNotContain("Application Exception", response.Body);
			Assert.DoesNotContain("id=\"ErrorForm\"", response.Body);
			foreach (string shown in markup)
				Assert.True(response.Body.Contains(shown), shown + " not in:\n" + response.Body);
		}

		/// <summary>A document type of the business logic's documents with the module's category (as the administrator designs it).</summary>
		internal static string _DocumentType(string moduleCategory)
		{
			string type = "Type " + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				administrator.ObjectDataManager.CategoriesManager.CreateCategory(new CategoryDescription
				{
					Name = type, DisplayName = type, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
					ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, administrator.ObjectDataManager.CategoriesManager.FindCategories(moduleCategory)[0] },
					Attributes = new[]
					{
						new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
							OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
					}
				}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
			return type;
		}

		/// <summary>
		/// The discussion panel (121) of a discussed document's card: its recipients' editor (the document's) and chat table; the chat's
		/// first poll reads the document's discussion from the server (none yet: no items, no last message time). A message sent through
		/// the panel's post (082's SendDiscussionMessage) is in the chat its recipient polls (an employee of 040's executor template, signed
		/// in), who also has the routing module's notification task about it in the incoming tasks folder.
		/// </summary>
		[Fact]
		public void ADiscussedDocumentsCardShowsItsDiscussion()
		{
			DS.OID document = _Document(_DocumentType("JalmeZo.Document discussion.Document"));
			SiteClient browser = _Site.SignIn();
			SiteResponse panel = ModulePagesTests.Panel(browser, document, "DocumentDiscussion/ShowDocumentDiscussion");
			_Shows(panel, "id=\"SendControl_", "TableChat_", document.Text() + "_0x360F1F00");
			SiteResponse chat = browser.PostJson("DocumentDiscussion/GetChatData", "{\"DocumentOID\":\"" + document.Text() + "\"}");
			Assert.True(chat.Status == HttpStatusCode.OK && chat.Body.Contains("\"Items\":[]") && chat.Body.Contains("\"LastMessageDateTime\":\"\""), chat.Body);

			string login;
			DS.OID recipient = _Executor(document, out login);
			string message = "Message " + Guid.NewGuid().ToString("N");
			SiteResponse sent = browser.PostJson("DocumentDiscussion/SendDiscussionMessage",
				"{\"DocumentOID\":\"" + document.Text() + "\",\"EmployeeOIDs\":[\"" + recipient.Text() + "\"],\"Message\":\"" + message + "\"}");
			Assert.True(sent.Status == HttpStatusCode.OK && sent.Body.Contains("\"result\":true"), sent.Body);
			// The recipient opens the document's chat: the message, from the site's user to the recipient.
			chat = _Site.SignIn(login).PostJson("DocumentDiscussion/GetChatData", "{\"DocumentOID\":\"" + document.Text() + "\"}");
			Assert.True(chat.Status == HttpStatusCode.OK && chat.Body.Contains("\"c\":\"" + message + "\"") && chat.Body.Contains("\"t\":\"Discussion recipient ")
				&& !chat.Body.Contains("\"LastMessageDateTime\":\"\""), chat.Body);
			// 040's notification task about it, in the recipient's incoming tasks folder.
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				IObjectDataManager data = administrator.ObjectDataManager;
				DS.OID inbox = data.GetProperties(recipient, new[] { TaskInbox })[0].Value.GetoidVal();
				Assert.NotEmpty(data.GetChildren(inbox, BusinessLogicSchema.Folder.Attributes.Documents.Tag) ?? new DS.OID[0]);
			}
		}

		/// <summary>
		/// An employee of a department of its own, made from 040's executor template (its task folders) as RouteTasksTests makes them, with
		/// the site's password, who may read the document.
		/// </summary>
		internal static DS.OID _Executor(DS.OID document, out string login)
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 8);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				IObjectDataManager data = administrator.ObjectDataManager;
				DS.OID department = data.CreateObject(BusinessLogicSchema.DepartmentDictionary.Folder.OID, BusinessLogicSchema.DepartmentDictionary.Attributes.Departments.Tag,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Templates.Department, BusinessLogicSchema.Department.Attributes.Template.Tag),
					ObjectPropertyBuilder.Create("Discussion " + id, ObjectsSchema.PropertyTags.DisplayName));
				DS.OID employee = OIDs.NewOID(0);
				login = "recipient" + id;
				new Employee(administrator, "Discussion recipient " + id, login, SiteWithServer.Password, employee, department, ExecutorTemplate)
				{ CategoryID = BusinessLogicSchema.Employee.Category.OID, UserOptions = AccountOptions.None }.Validate();
				data.AccessControlManager.SetACL(document, employee, ACL.AllAllowed, ACL.Fields.All);
				return employee;
			}
		}

		/// <summary>
		/// An EDI operator's cards of the EDI documents (017): an incoming document's EDI form (not delivered through EDI: it has
		/// none of the EDI attributes) and an outgoing document's panel of its EDI send records.
		/// </summary>
		[Fact]
		public void AnEdiOperatorOpensTheEdiFormsOfADocument()
		{
			DS.OID incoming = _Document(_DocumentType("JalmeZo.EDI.Incoming.Document"));
			SiteResponse card = _Site.SignIn().Get("ObjectForm/ShowPartial/" + incoming.Text());
			_Shows(card, "<div class=\"DocumentIncomingFormContainer\">", "The document is not delivered through EDI.", "\"documentId\": '" + incoming.Text() + "'");

			DS.OID outgoing = _Document(_DocumentType("JalmeZo.EDI.Outgoing.Document"));
			SiteResponse records = ModulePagesTests.Panel(_Site.SignIn(), outgoing, "EDI/DocumentOutgoingControl");
			_Shows(records, "<div id='" + outgoing.Text() + "_0x8C3E1F00' class='ObjectContainer'", "PTAH send records");
		}

		/// <summary>
		/// A Vchasno operator's cards of the Vchasno documents (169): an incoming document's Vchasno form (not delivered through Vchasno:
		/// none of the Vchasno attributes), with the document's status command, and its reject and signature dialogs (the document has
		/// no file: no signatures to choose); an outgoing document's panel of its Vchasno send records with the send command; the form
		/// of a multiside document's record (the record's order and correspondent, from the server).
		/// </summary>
		[Fact]
		public void AVchasnoOperatorOpensTheVchasnoFormsOfADocument()
		{
			DS.OID incoming = _Document(_DocumentType("JalmeZo.Vchasno.Incoming.BaseDocument"));
			SiteClient browser = _Site.SignIn();
			SiteResponse card = browser.Get("ObjectForm/ShowPartial/" + incoming.Text());
			_Shows(card, "<div class=\"DocumentIncomingFormContainer\">", "The document is not delivered through Vchasno.", "\"documentId\": '" + incoming.Text() + "'", "Vchasno-RefreshDocumentStatus");
			_Shows(browser.Post("Vchasno/CreateDialogReject", SiteClient.Form("documentOID", incoming.Text())), "<div class=\"form-group rejection-comment\">", "<textarea");
			SiteResponse signatures = browser.Post("Vchasno/CreateDialogSelectionDigitalSignatureAndStamp", SiteClient.Form("documentID", incoming.Text()));
			_Shows(signatures, "<div class=\"form-group signs-controls\">", "<div class=\"form-group stamp-controls\">");
			Assert.DoesNotContain("<option value=\"0", signatures.Body);

			DS.OID outgoing = _Document(_DocumentType("JalmeZo.Vchasno.Outgoing.Document"));
			var panel = browser.Get("ObjectForm/ShowPartial/" + outgoing.Text()).Panels.First(p => p.Key == "Vchasno/DocumentOutgoingControl");
			_Shows(browser.PostJson(panel.Key, panel.Value), "<div id='" + outgoing.Text() + "_0xC6701F00' class='ObjectContainer'", "Vchasno send records");
			// The card asks for the panel's body (its form has no toolbar of its own); the panel's toolbar, as asked for alone, is the send command.
			SiteResponse toolbar = browser.PostJson(panel.Key, panel.Value.Replace("\"RenderMode\":2", "\"RenderMode\":1"));
			_Shows(toolbar, "id=\"Vchasno-SendDocument\"", "Vchasno/GetDocumentSendPrerequisites");
			Assert.DoesNotContain("class='ObjectContainer'", toolbar.Body);

			DS.OID record = _Record(_Document(_DocumentType("JalmeZo.Vchasno.Outgoing.Multiside.Document")), 3);
			SiteResponse form = browser.Get("ObjectForm/ShowPartial/" + record.Text());
			_Shows(form, "<div class=\"MultisideRecordFormContainer\">", "Correspondent", "Parallel signature", "Order", "value=\"3\"");
		}

		/// <summary>A record of a multiside document's mailing (its Vchasno multiside records), with its order, open to the site's user.</summary>
		DS.OID _Record(DS.OID document, int order)
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				var category = administrator.ObjectDataManager.CategoriesManager.FindCategories("JalmeZo.Vchasno.Multiside.Record")[0];
				DS.OID record = administrator.ObjectDataManager.CreateObject(document, Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x50701F00),
					ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Record " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create(order, Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x50600003)));
				administrator.ObjectDataManager.AccessControlManager.SetACL(record, _User, ACL.AllAllowed, ACL.Fields.All);
				return record;
			}
		}
	}
}
