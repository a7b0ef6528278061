using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using ObleroPortal;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using CorrespondentsDictionary = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CorrespondentsDictionary;
using EdmsTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using Incoming = Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument;
using Library = Dravodor.JalmeZo.ExternalModules.Oblero.Schema.Library;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Publication = Dravodor.JalmeZo.ExternalModules.Oblero.Schema.PublicationInOnlineDocuments;
using Record = Dravodor.JalmeZo.ExternalModules.Oblero.Schema.PublicationInOnlineDocumentsRecord;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using Statuses = Dravodor.JalmeZo.ExternalModules.Oblero.Schema.Dictionaries.PublicationStatusInOnlineDocuments.Records;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>
	/// The "Oblero" module (a library, its schema deployed as it starts) in the server's embedded loader, as the administration console
	/// starts it, its library's server url pointed at the supplier portal's stand-in on this machine; beside it the "EDMS" module (034's
	/// library), which hands the incoming card's reply button the user's department. Its caches subscribe to the business logic's persistent
	/// events, which 134 hands only to callers in its own process: as deployed, 134 runs in the embedded loader too (the site's 134 program is
	/// started again in Dispose). The user is an employee of a department.
	/// </summary>
	public sealed class ObleroModule : IDisposable
	{
		const string BusinessLogic = "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module";

		public readonly PortalServer Portal = new PortalServer();
		public readonly string Login = "oblero" + Guid.NewGuid().ToString("N").Substring(0, 8);
		public readonly DS.OID User;
		readonly string _BusinessLogicUrl;

		public ObleroModule()
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				IManager modules = administrator.ExternalModulesManager;
				_BusinessLogicUrl = modules.GetExternalModules().First(m => m.UniqueName == "Business logic").URL;
				SiteWithServer.StartPackage(administrator, BusinessLogic);
				SiteWithServer.StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.EDMS.Components");
				SiteWithServer.StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.Oblero");
				var data = administrator.ObjectDataManager;
				data.SetProperties(Library.Objects.LibraryOID, ObjectPropertyBuilder.Create(Portal.Url, Library.Attributes.ServerUrl.Tag));
				DS.OID outbox = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Outbox " + Login, ObjectsSchema.PropertyTags.DisplayName));
				DS.OID department = data.CreateObject(BusinessLogicSchema.DepartmentDictionary.Folder.OID, BusinessLogicSchema.DepartmentDictionary.Attributes.Departments.Tag,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Templates.Department, BusinessLogicSchema.Department.Attributes.Template.Tag),
					ObjectPropertyBuilder.Create("Department " + Login, ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create(outbox, EdmsTags.Department_EDMS.OutboxFolder));
				User = SiteWithServer.CreateUser(administrator, Login);
				data.SetProperties(User, ObjectPropertyBuilder.Create(BusinessLogicSchema.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
				data.AddChild(User, BusinessLogicSchema.Employee.Attributes.Department.Tag, department);
				data.SetProperties(User, ObjectPropertyBuilder.Create(BusinessLogicSchema.EmployeeState.States.Active.OID, BusinessLogicSchema.Employee.Attributes.State.Tag));
			}
		}

		public void Dispose()
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				IManager modules = administrator.ExternalModulesManager;
				modules.StopExternalModule(modules.GetExternalModules().First(m => m.UniqueName == "EDMS").ObjectID);
				SiteWithServer.StartPackage(administrator, BusinessLogic, _BusinessLogicUrl);
			}
			Portal.Dispose();
		}
	}

	/// <summary>
	/// The portal's jobs of 052's pages through the Oblero module: the incoming document card's refusals, sending a document to the portal
	/// for its correspondents' signatures, and the portal's answers (its reject and its signatures), which the test posts as the portal.
	/// </summary>
	[Collection("Site")]
	public class ObleroPortalTests : IClassFixture<ObleroModule>
	{
		readonly SiteWithServer _Site;
		readonly PortalServer _Portal;
		readonly string _Login;
		readonly DS.OID _User;

		public ObleroPortalTests(SiteWithServer site, ObleroModule module)
		{
			_Site = site;
			_Portal = module.Portal;
			_Login = module.Login;
			_User = module.User;
		}

		/// <summary>A document of a document type of the module's category (as the administrator designs it) in the root folder, open to the site's user.</summary>
		DS.OID _Document(string moduleCategory, params DS.ObjectProperty[] properties)
		{
			string type = "Type " + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				var categories = administrator.ObjectDataManager.CategoriesManager;
				DS.OID category = categories.CreateCategory(new CategoryDescription
				{
					Name = type, DisplayName = type, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
					ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, categories.FindCategories(moduleCategory)[0] },
					// A category is made with one attribute at least.
					Attributes = new[]
					{
						new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
							OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
					}
				}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
				DS.OID document = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					new[] { ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(type + " document", ObjectsSchema.PropertyTags.DisplayName) }.Concat(properties).ToArray());
				administrator.ObjectDataManager.AccessControlManager.SetACL(document, _User, ACL.AllAllowed, ACL.Fields.All);
				return document;
			}
		}

		static DS.PropertyValue? _Value(DS.OID obj, DS.TPropertyTag tag)
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.ObjectProperty[] properties = administrator.ObjectDataManager.GetProperties(obj, tag);
				return properties.Length == 1 && DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, tag) ? properties[0].Value : (DS.PropertyValue?)null;
			}
		}

		/// <summary>
		/// A refusal as a user makes it on the card of the incoming document: the card opens with the module's create-project and reply
		/// buttons and its "Document from portal" part, whose body (_DocumentIncomingControl) shows the refusal button; its click opens the
		/// dialog's page (the text box) and posts the text where the button's script posts it (ObleroController). An empty text is refused
		/// with the controller's message and changes nothing; a text (its line breaks made spaces) is reported to the portal and stamped on
		/// the document with its time and the refusing employee.
		/// </summary>
		void _Refuse(DS.OID document, string action)
		{
			SiteClient browser = _Site.SignIn(_Login);
			SiteResponse card = browser.Get("ObjectForm/ShowPartial/" + document.Text());
			foreach (string shown in new[] { "-ButtonCreateProject\" class=\"btn btn-default button-create-project\"", "-ButtonReplyCybevik\" class=\"btn btn-default\"", "data-containername=\"Document from portal\"" })
				Assert.True(card.Status == HttpStatusCode.OK && card.Body.Contains(shown), shown + " not in:\n" + card.Text);
			Match click = Regex.Match(card.Body, "<button id=\"Oblero-" + action + "\".*?\\$\\(\"#Oblero-" + action + "\"\\)\\.click\\(.*?url: getBaseURL\\(\\) \\+ '(Oblero/CreateDialog" + action
				+ ")',\\s*data: \\$\\.postify\\(\\{ documentOID: '(\\w+)' \\}\\).*?url: getBaseURL\\(\\) \\+ '(Oblero/" + action + ")',\\s*data: \\$\\.postify\\(\\{\\s*\"documentId\": '(\\w+)'", RegexOptions.Singleline);
			Assert.True(click.Success && click.Groups[2].Value == document.Text() && click.Groups[4].Value == document.Text(), card.Text);
			SiteResponse dialog = browser.Post(click.Groups[1].Value, SiteClient.Form("documentOID", click.Groups[2].Value));
			Assert.True(dialog.Body.Contains("class=\"portal-rejection-comment\"") && dialog.Body.Contains("<textarea"), dialog.Body);

			SiteResponse empty = browser.Post(click.Groups[3].Value, SiteClient.Form("documentId", click.Groups[4].Value, "rejectText", ""));
			Assert.True(empty.Body.Contains("\"result\":false") && empty.Body.Contains("The comment cannot be empty!"), empty.Body);
			Assert.Null(_Value(document, Incoming.Attributes.RejectionText.Tag));

			string text = "No contract " + Guid.NewGuid().ToString("N").Substring(0, 6);
			SiteResponse refused = browser.Post(click.Groups[3].Value, SiteClient.Form("documentId", click.Groups[4].Value, "rejectText", text.Replace(" contract", "\r\ncontract")));
			Assert.True(refused.Body.Contains("\"result\":true"), refused.Body);
			Assert.Equal(text, _Value(document, Incoming.Attributes.RejectionText.Tag).Value.GetstrVal());
			Assert.Equal(_User, _Value(document, Incoming.Attributes.EmployeeWhoRejectedDocument.Tag).Value.GetoidVal());
			XElement reported = _Portal.Messages("status").Single(m => (string)m.Element("dravodor_id") == OIDs.ToString(document));
			Assert.Equal(text, (string)reported.Element("rejection_comment"));
		}

		[Fact]
		public void ANewPortalDocumentsRegistrationIsRefused()
		{
			DS.OID document = _Document(Incoming.Category.Name, ObjectPropertyBuilder.Create(true, Incoming.Attributes.DocumentFromPortal.Tag));
			_Refuse(document, "RegistrationDenied");
			Assert.NotNull(_Value(document, Incoming.Attributes.TimeRegistrationDenied.Tag));
		}

		[Fact]
		public void APortalDocumentInWorkIsRefusedService()
		{
			DS.OID document = _Document(Incoming.Category.Name, ObjectPropertyBuilder.Create(true, Incoming.Attributes.DocumentFromPortal.Tag),
				ObjectPropertyBuilder.Create(DateTime.Now, Incoming.Attributes.TimeInWork.Tag));
			_Refuse(document, "ServiceDenied");
			Assert.NotNull(_Value(document, Incoming.Attributes.TimeServiceDenide.Tag));
		}

		/// <summary>
		/// A document with a file sent to two correspondents for signing from its card, in the browser: the publication records' panel shows
		/// the send button, whose dialog lists the correspondents' dictionary's correspondents and the document's files; the two and the file
		/// ticked, its OK sends: a publication record per correspondent in the document's records, sent to the portal (the stand-in holds the
		/// record with the file) with the status "sent to correspondent for signature".
		/// </summary>
		DS.OID[] _SendForSigning(out DS.OID file)
		{
			DS.OID document = _Document(Publication.Category.Name);
			DS.OID[] correspondents;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				var data = administrator.ObjectDataManager;
				file = data.CreateObject(document, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag,
					ObjectPropertyBuilder.Create(data.CategoriesManager.FindCategories("JalmeZo.System.Messaging.Attached file")[0], ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("act.pdf", ObjectsSchema.PropertyTags.DisplayName));
				correspondents = new[] { "Supplier A", "Supplier B" }.Select(name => data.CreateObject(CorrespondentsDictionary.Objects.ID, BusinessLogicSchema.Folder.Attributes.Documents.Tag,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(name + " " + _Login, ObjectsSchema.PropertyTags.DisplayName))).ToArray();
				foreach (DS.OID shared in correspondents.Concat(new[] { file }))
					data.AccessControlManager.SetACL(shared, _User, ACL.AllAllowed, ACL.Fields.All);
			}

			using (var page = new ModuleBrowserTests(_Site))
			{
				page._Open("ObjectForm/Show/" + document.Text(), _Login);
				// The publication records' part (not loaded with the card).
				page._Wait(By.XPath("//div[contains(@class,'form-part-title')][img[contains(@src,'earth_document')]]")).Click();
				page._Wait(By.Id("Oblero-SendDocumentToPortalForSign")).Click();
				foreach (DS.OID ticked in correspondents.Concat(new[] { file }))
					page._Wait(By.CssSelector(".ui-dialog input[type='checkbox'][value='" + ticked.Text() + "']")).Click();
				page._Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
				using (ISession session = SiteWithServer.Session(_Login, SiteWithServer.Password))
					page._WaitFor(() => session.ObjectDataManager.GetChildren(document, Publication.Attributes.Records.Tag).Length == 2);
				page._AssertNoScriptErrors();
			}

			using (ISession session = SiteWithServer.Session(_Login, SiteWithServer.Password))
			{
				DS.OID[] records = session.ObjectDataManager.GetChildren(document, Publication.Attributes.Records.Tag);
				Assert.Equal(2, records.Length);
				foreach (DS.OID record in records)
				{
					Assert.Equal(Statuses.SentToCorrespondentForSignatureOID, _Value(record, Record.Attributes.Status.Tag).Value.GetoidVal());
					XElement held = _Portal.Messages("sign").Single(m => (string)m.Element("dravodor_id") == OIDs.ToString(record));
					Assert.Contains((string)held.Element("correspondent").Element("id"), correspondents.Select(c => OIDs.ToString(c)));
					Assert.Equal(OIDs.ToString(file), (string)held.Element("files").Element("file").Element("file_id"));
				}
				return records;
			}
		}

		[Fact]
		public void ADocumentIsSentToThePortalForItsCorrespondentsSignatures()
		{
			DS.OID file;
			_SendForSigning(out file);
		}

		/// <summary>
		/// The portal's posts to the site (ReceivePortalDocumentController, signed in with the user's login), as the portal makes them: its
		/// reject of one record (the record's status "canceled by correspondent" and the reject's text), its signature of the file on the
		/// other (a signature object of the file with the signature's bytes and signer, the record "signed by correspondent").
		/// </summary>
		[Fact]
		public void ThePortalsRejectAndSignatureChangeTheRecords()
		{
			DS.OID file;
			DS.OID[] records = _SendForSigning(out file);
			var portal = new SiteClient(_Site.Url);
			string login = "?Login=" + _Login + "&Password=" + SiteWithServer.Password;

			SiteResponse rejected = portal.Send("POST", "ReceivePortalDocument/DocumentReject" + login, "text/xml", Encoding.UTF8.GetBytes(
				"<Document><dravodor_id>" + OIDs.ToString(records[0]) + "</dravodor_id><rejection_comment>Wrong amount</rejection_comment></Document>"), null);
			Assert.True(rejected.Status == HttpStatusCode.OK && rejected.Body.Contains(OIDs.ToString(records[0])), rejected.Body);
			Assert.Equal(Statuses.CanceledByCorrespondentOID, _Value(records[0], Record.Attributes.Status.Tag).Value.GetoidVal());
			Assert.Equal("Wrong amount", _Value(records[0], Record.Attributes.ErrorText.Tag).Value.GetstrVal());

			byte[] signature = Encoding.ASCII.GetBytes("PKCS#7 " + Guid.NewGuid().ToString("N"));
			SiteResponse signed = portal.Send("POST", "ReceivePortalDocument/SignatureFromPortal" + login, "text/xml", Encoding.UTF8.GetBytes(
				"<Document><dravodor_id>" + OIDs.ToString(records[1]) + "</dravodor_id><files><file><name>act.pdf</name><file_id>" + OIDs.ToString(file)
				+ "</file_id><signatures><signature><author>Supplier B director</author><sign_body>" + Convert.ToBase64String(signature)
				+ "</sign_body></signature></signatures></file></files></Document>"), null);
			Assert.True(signed.Status == HttpStatusCode.OK && signed.Body.Contains(OIDs.ToString(records[1])), signed.Body);
			Assert.Equal(Statuses.SignedByCorrespondentOID, _Value(records[1], Record.Attributes.Status.Tag).Value.GetoidVal());
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID made = Assert.Single(administrator.ObjectDataManager.GetChildren(file, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag));
				Assert.Equal(signature, _Value(made, DigitalSignature.Attributes.Signature.Tag).Value.GetbinVal());
				Assert.Equal("Supplier B director", _Value(made, DigitalSignature.Attributes.ThirdPartySigner.Tag).Value.GetstrVal());
				Assert.Equal("act.pdf.p7s", _Value(made, DigitalSignature.Attributes.SeparateSignatureFile.Tag).Value.GetstrVal());
			}
		}

	}
}
