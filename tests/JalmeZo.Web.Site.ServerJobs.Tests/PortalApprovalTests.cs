using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Xunit;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using Approval = Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Schema;
using Persons = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Integration = Dravodor.JalmeZo.ExternalModules.WebPortalIntegration.Schema;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>
	/// The "WebPortalApproval" library module started in the server's embedded loader (it imports its schema as it starts), its library
	/// object pointed at the approval portal's stand-in (stubs/ApprovalPortal) on this machine.
	/// </summary>
	public sealed class PortalApprovalModule : IDisposable
	{
		const string Module = "Dravodor.JalmeZo.ExternalModules.WebPortalApproval";

		public readonly ApprovalPortal.Portal Portal = new ApprovalPortal.Portal();

		public PortalApprovalModule()
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				SiteWithServer.StartPackage(administrator, Module);
				administrator.ObjectDataManager.SetProperties(Approval.Library.Objects.LibraryOID,
					new[] { ObjectPropertyBuilder.Create(Portal.Url, Approval.Library.Attributes.ServerUrl.Tag) });
			}
		}

		public void Dispose()
		{
			Portal.Dispose();
		}
	}

	/// <summary>
	/// The approval tab (189) of a registered document of the approval category, for a user of the portal operators' group: its send,
	/// send-signatures and reject commands through the module, and the portal's answer posted to ReceiveData.
	/// </summary>
	[Collection("Site")]
	public class PortalApprovalTests : IClassFixture<PortalApprovalModule>
	{
		readonly SiteWithServer _Site;
		readonly PortalApprovalModule _Module;
		readonly DS.OID _User;

		public PortalApprovalTests(SiteWithServer site, PortalApprovalModule module)
		{
			_Site = site;
			_Module = module;
			using (ISession session = _Site.UserSession())
				_User = session.AccessControlManager.RoleManager.ActAsUserOID;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				if (!administrator.AccessControlManager.UserManagment.IsUserInGroup(_User, Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Groups.ApprovalPortalOperators))
					administrator.AccessControlManager.GroupManagment.AddUsers(Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Groups.ApprovalPortalOperators, _User);
		}

		/// <summary>
		/// A registered document (it has a registration record) of a business-logic document type with the approval category, as the
		/// administrator designs it, in the root folder, open to the site's user.
		/// </summary>
		DS.OID _Document()
		{
			string type = "Approval " + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				var categories = administrator.ObjectDataManager.CategoriesManager;
				categories.CreateCategory(new CategoryDescription
				{
					Name = type, DisplayName = type, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
					ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Category.OID, Approval.ApprovalOnThePortal.Category.OID },
					Attributes = new[]
					{
						new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
							OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
					}
				}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
				DS.OID document = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(categories.FindCategories(type)[0], ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(type + " letter", ObjectsSchema.PropertyTags.DisplayName));
				administrator.ObjectDataManager.CreateObject(document, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag,
					ObjectPropertyBuilder.Create(categories.FindCategories("JalmeZo.Business logic.Document registration.Registration record")[0], ObjectsSchema.PropertyTags.ObjectCategoryOID));
				administrator.ObjectDataManager.AccessControlManager.SetACL(document, _User, ACL.AllAllowed, ACL.Fields.All);
				return document;
			}
		}

		static void _Succeeds(SiteResponse response)
		{
			Assert.True(response.Status == HttpStatusCode.OK && response.Body.Contains("\"result\":true"), response.Status + "\n" + response.Body);
		}

		/// <summary>The document's properties of the tags, as the server holds them (null where the document has none).</summary>
		static DS.ObjectProperty?[] _Read(DS.OID oid, params DS.TPropertyTag[] tags)
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				return administrator.ObjectDataManager.GetProperties(oid, tags).Select((p, i) => p.PropertyTag.IsEquals(tags[i]) ? p : (DS.ObjectProperty?)null).ToArray();
		}

		static DS.OID[] _SendRecords(DS.OID document)
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				return administrator.ObjectDataManager.GetChildren(document, Approval.ApprovalOnThePortal.Attributes.SendRecords.Tag) ?? new DS.OID[0];
		}

		/// <summary>
		/// The card of the document shows the tab: the container of its send records and, as the card asks for the tab's toolbar, the three
		/// commands; the reject command's dialog.
		/// </summary>
		[Fact]
		public void AnOperatorOpensTheApprovalTabOfADocument()
		{
			DS.OID document = _Document();
			SiteClient browser = _Site.SignIn();
			var panel = browser.Get("ObjectForm/ShowPartial/" + document.Text()).Panels.FirstOrDefault(p => p.Key == "Portal/ApprovalOnThePortalControl");
			Assert.NotNull(panel.Key);
			SiteResponse tab = browser.PostJson(panel.Key, panel.Value);
			Assert.True(tab.Status == HttpStatusCode.OK && tab.Body.Contains("<div id='" + document.Text() + "_0xE0121F00' class='ObjectContainer'"), tab.Status + "\n" + tab.Text);
			SiteResponse toolbar = browser.PostJson(panel.Key, panel.Value.Replace("\"RenderMode\":2", "\"RenderMode\":1"));
			foreach (string shown in new[] { "id=\"Portal-SendDocument\"", "id=\"Portal-SendDigitalSignatureDocument\"", "id=\"Portal-RejectDocument\"" })
				Assert.True(toolbar.Body.Contains(shown), shown + " not in:\n" + toolbar.Body);
			SiteResponse dialog = browser.Post("Portal/CreateDialogReject", SiteClient.Form("documentOID", document.Text()));
			Assert.True(dialog.Body.Contains("portal-rejection-comment") && dialog.Body.Contains("<textarea"), dialog.Body);
		}

		/// <summary>Send: the portal holds the document, and the document a send record (sent, its date, its receiver: the portal).</summary>
		[Fact]
		public void SendPutsTheDocumentOnThePortal()
		{
			DS.OID document = _Document();
			_Succeeds(_Site.SignIn().Post("Portal/SendDocument", SiteClient.Form("documentId", document.Text())));

			Assert.Contains(_Module.Portal.Items, r => r.Action == "document" && r.Fields["id"] == document.Text() && r.Fields["name"].EndsWith(" letter"));
			DS.OID record = Assert.Single(_SendRecords(document));
			var properties = _Read(record, ObjectsSchema.PropertyTags.ObjectCategoryOID, Approval.BaseRecord.Attributes.SendDate.Tag, Approval.BaseRecord.Attributes.RcvDept.Tag);
			Assert.True(OIDs.Equals(Approval.SendRecordSent.Category.ID, properties[0].Value.Value.GetoidVal()));
			Assert.NotNull(properties[1]);
			Assert.Equal(_Module.Portal.Url, properties[2]?.Value.GetstrVal());
		}

		/// <summary>Send signatures: the portal is told, and the document records when and by whom.</summary>
		[Fact]
		public void SendingTheSignaturesRecordsTimeAndEmployee()
		{
			DS.OID document = _Document();
			_Succeeds(_Site.SignIn().Post("Portal/SendDigitalSignatures", SiteClient.Form("documentId", document.Text())));

			Assert.Contains(_Module.Portal.Items, r => r.Action == "signatures" && r.Fields["id"] == document.Text());
			var properties = _Read(document, Approval.ApprovalOnThePortal.Attributes.TimeSendingDigitalSignature.Tag, Approval.ApprovalOnThePortal.Attributes.EmployeeWhoSentDigitalSignature.Tag);
			Assert.True(properties[0] != null && properties[1] != null);
			Assert.True(OIDs.Equals(_User, properties[1].Value.Value.GetoidVal()));
		}

		/// <summary>Reject with a text: the portal has the reason, and the document records when, why and by whom.</summary>
		[Fact]
		public void RejectingRecordsTimeTextAndEmployee()
		{
			DS.OID document = _Document();
			_Succeeds(_Site.SignIn().Post("Portal/RejectDocument", SiteClient.Form("documentId", document.Text(), "rejectText", "The sum is wrong\r\nsee page 2")));

			Assert.Contains(_Module.Portal.Items, r => r.Action == "reject" && r.Fields["id"] == document.Text() && r.Fields["text"] == "The sum is wrong  see page 2");
			var properties = _Read(document, Approval.ApprovalOnThePortal.Attributes.TimeDocumentRejection.Tag, Approval.ApprovalOnThePortal.Attributes.RejectionText.Tag,
				Approval.ApprovalOnThePortal.Attributes.EmployeeWhoRejectedDocument.Tag);
			Assert.NotNull(properties[0]);
			Assert.Equal("The sum is wrong  see page 2", properties[1]?.Value.GetstrVal());
			Assert.True(OIDs.Equals(_User, properties[2].Value.Value.GetoidVal()));
		}

		/// <summary>Reject without a text: refused before the module is asked; nothing is recorded.</summary>
		[Fact]
		public void RejectingWithoutATextIsRefused()
		{
			DS.OID document = _Document();
			SiteResponse refused = _Site.SignIn().Post("Portal/RejectDocument", SiteClient.Form("documentId", document.Text(), "rejectText", ""));

			Assert.True(refused.Body.Contains("\"result\":false") && refused.Body.Contains("A comment is required"), refused.Body);
			Assert.Null(_Read(document, Approval.ApprovalOnThePortal.Attributes.TimeDocumentRejection.Tag)[0]);
			Assert.DoesNotContain(_Module.Portal.Items, r => r.Action == "reject" && r.Fields["id"] == document.Text());
		}

		/// <summary>
		/// The portal's answer (the test plays the portal): its signatures posted to ReceiveData with the operator's login move the send record
		/// to the accepted ones, and the module sets the record's and the document's submission status.
		/// </summary>
		[Fact]
		public void ThePortalsAnswerSetsTheSubmissionStatus()
		{
			DS.OID document = _Document();
			_Succeeds(_Site.SignIn().Post("Portal/SendDocument", SiteClient.Form("documentId", document.Text())));

			SiteResponse answer = new SiteClient(_Site.Url).Send("POST", "ReceiveData/DigitalSignatures?" + SiteClient.Form("Login", _Site.Login, "Password", SiteWithServer.Password),
				"text/xml", Encoding.UTF8.GetBytes("<DocID id=\"" + document.Text() + "\" />"), null);
			_Succeeds(answer);

			string accepted = _Module.Portal.Url + " accepted the document";
			DS.OID record = Assert.Single(_SendRecords(document));
			var status = _Read(record, ObjectsSchema.PropertyTags.ObjectCategoryOID, ObjectsSchema.PropertyTags.DisplayName);
			Assert.True(OIDs.Equals(Approval.SendRecordAccepted.Category.ID, status[0].Value.Value.GetoidVal()));
			Assert.Equal(accepted, status[1]?.Value.GetstrVal());
			Assert.Equal(accepted, _Read(document, Approval.ApprovalOnThePortal.Attributes.SubmissionStatus.Tag)[0]?.Value.GetstrVal());
		}

		/// <summary>
		/// The portal posts a document (SetData) of an author it sent before, now with another phone: the author is found by his
		/// identification number and changed through the "Physical person subsystem" module (IPhysicalPersonManager.Change); there is
		/// one person, his phone is the new one, and the document is in the type's folder with him for author. The subsystem's schema
		/// (032) is the one the module deploys as it starts; the portal integration's library and its "new" status are the ones the
		/// "WebPortalApproval" module deploys as it starts; the type's folder is made in the library.
		/// </summary>
		[Fact]
		public void TheSecondDocumentOfAKnownAuthorChangesHisPhone()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID type;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				var data = administrator.ObjectDataManager;
				SiteWithServer.StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.PhysicalPerson");

				string name = "Complaint " + suffix;
				var folderType = new CategoryDescription
				{
					Name = name + " folder", DisplayName = name + " folder", Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
					CategoryCategoryOID = OIDs.Unspecified, ParentCategoryOIDs = new[] { BusinessLogicSchema.Folder.Category.OID }, Attributes = new[]
					{
						new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
							OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
					}
				};
				DS.OID folderCategory = data.CategoriesManager.CreateCategory(folderType, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
				DS.OID folder = data.CreateObject(Integration.Library.Objects.LibraryOID, BusinessLogicSchema.DocumentsLibrary.Attributes.Folders.Tag,
					ObjectPropertyBuilder.Create(folderCategory, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name + "s", ObjectsSchema.PropertyTags.DisplayName));
				folderType.Name = folderType.DisplayName = name;
				folderType.ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID };
				type = data.CategoriesManager.CreateCategory(folderType, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
				data.SetProperties(type, ObjectPropertyBuilder.Create(folderCategory, BusinessLogicSchema.DocumentType.Attributes.FolderType.Tag));
				// The portal signs in as the operator, who may fill the folder and the persons' dictionaries.
				foreach (DS.OID granted in new[] { folder, Persons.Objects.PhysicalPersonDictionaryOID, Persons.Objects.FirstNameDictionaryOID, Persons.Objects.LastNameDictionaryOID,
					Persons.Objects.MiddleNameDictionaryOID, Persons.Objects.SettlementDictionaryOID })
					data.AccessControlManager.SetACL(granted, _User, ACL.AllAllowed, ACL.Fields.All);
			}

			string ssn = "3" + suffix;
			Func<string, string> post = phone =>
			{
				SiteResponse response = new SiteClient(_Site.Url).Send("POST", "ReceiveData/SetData?" + SiteClient.Form("Login", _Site.Login, "Password", SiteWithServer.Password),
					"text/xml", Encoding.UTF8.GetBytes("<DocType id=\"" + type.Text() + "\"><fields><field tag=\"8065001E\">The roof leaks</field></fields><author><ssn>" + ssn +
						"</ssn><lastname>Shevchenko</lastname><firstname>Taras</firstname><middlename>Hryhorovych</middlename><phone>" + phone + "</phone></author></DocType>"), null);
				Assert.True(response.Status == HttpStatusCode.OK && response.Body.Contains("\"documentOID\":\"0"), response.Status + "\n" + response.Body);
				return response.Body.Split('"')[3];
			};
			post("+380441111111");
			DS.OID second = OIDs.FromString(post("+380442222222"));

			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				var bySsn = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal,
					new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Persons.PropertyTags.IndentifierNumber, ssn, DS.relopEQ.ConstVal));
				DS.OID person = Assert.Single(administrator.ObjectDataManager.GetChildren(new[] { Persons.Objects.PhysicalPersonDictionaryOID },
					new[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer }, bySsn, true, true));
				Assert.Equal("+380442222222", _Read(person, Persons.PropertyTags.Phone)[0]?.Value.GetstrVal());
				Assert.True(OIDs.Equals(person, _Read(second, Integration.DocumentFromPortal.Attributes.AuthorDocument.Tag)[0].Value.Value.GetoidVal()));
			}
		}
	}
}
