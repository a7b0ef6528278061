using System;
using System.Linq;
using System.Net;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using Administrators = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using HistorySchema = Dravodor.JalmeZo.ExternalModules.History.Schema;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using TypicalTextSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>
	/// The document modules' pages on the business logic's documents (the categories 134 deploys as it starts beside the server):
	/// the EDMS card's Properties button and dialog (152), a routed document's routes panel (074) and history panel (023, with the
	/// history module 144 beside the server), the dictionaries module's panels of a department and of a dictionary of typical texts (196).
	/// </summary>
	[Collection("Site")]
	public class DocumentModulesTests
	{
		readonly SiteWithServer _Site;

		public DocumentModulesTests(SiteWithServer site)
		{
			_Site = site;
		}

		/// <summary>A document of the category in the root folder, put there by the administrator, open to the user.</summary>
		static DS.OID _Document(DS.OID category, string name, DS.OID user)
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID document = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
				administrator.ObjectDataManager.AccessControlManager.SetACL(document, user, ACL.AllAllowed, ACL.Fields.All);
				return document;
			}
		}

		[Fact]
		public void TheEdmsCardOfADocumentShowsItsPropertiesDialog()
		{
			DS.OID user;
			using (ISession session = _Site.UserSession())
				user = session.AccessControlManager.RoleManager.ActAsUserOID;
			string name = "Contract " + Guid.NewGuid().ToString("N");
			DS.OID document = _Document(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID, name, user);

			SiteClient browser = _Site.SignIn();
			SiteResponse card = browser.Get("ObjectForm/ShowPartial/" + document.Text());
			Assert.True(card.Status == HttpStatusCode.OK, card.Text);
			Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("Properties[Display name]", name), card.FormFields("/ObjectForm/Show"));
			Assert.Contains("-ButtonDocumentProperties", card.Body);

			// The toolbar's Properties button: the dialog with the document's OID and its ID on the server.
			SiteResponse dialog = browser.Get("Properties/CreateDialogDocumentProperties?documentOID=" + document.Text());
			Assert.True(dialog.Status == HttpStatusCode.OK, dialog.Text);
			Assert.Contains("value=\"" + document.Text() + "\"", dialog.Body);
			using (ISession session = _Site.UserSession())
				Assert.Contains("value=\"" + session.ObjectDataManager.GetIdByOID(document) + "\"", dialog.Body);
		}

		/// <summary>
		/// A member of the Administrators group: the card of a document with routes only (no document card of its own) shows its
		/// generic properties and panels to them alone (113 ViewManager); the administrator's own sign-in is refused by the site's
		/// request validation (its password holds '<').
		/// </summary>
		static DS.OID _Administrator(string login)
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID user = SiteWithServer.CreateUser(administrator, login);
				administrator.AccessControlManager.GroupManagment.AddUsers(Administrators.AdministratorsGroupOID, user);
				return user;
			}
		}

		/// <summary>
		/// A department's card (generic properties: an administrator's) loads the dictionaries module's (196) departments panel,
		/// 140's read-only list of the department's Departments, which lists the department put there.
		/// </summary>
		[Fact]
		public void AnAdministratorSeesTheDepartmentsOfADepartment()
		{
			string login = "webadmin" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user = _Administrator(login);
			DS.OID department = _Document(BusinessLogicSchema.Department.Category.OID, "Department " + login, user);
			DS.OID subdepartment = _Document(BusinessLogicSchema.Department.Category.OID, "Subdepartment " + login, user);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				administrator.ObjectDataManager.SetProperties(department, new[] { ObjectPropertyBuilder.Create(new[] { subdepartment }, BusinessLogicSchema.DepartmentDictionary.Attributes.Departments.Tag) });

			SiteClient browser = _Site.SignIn(login);
			SiteResponse departments = ModulePagesTests.Rows(browser, ModulePagesTests.Panel(browser, department, "ObjectContainer/ShowReadOnly"));
			Assert.True(departments.Status == HttpStatusCode.OK, departments.Text);
			Assert.True(departments.Body.Contains("data-oid=\"" + subdepartment.Text() + "\""), departments.Body);
		}

		/// <summary>A dictionary of typical texts: its card loads the dictionaries module's (196) texts panel, which lists the dictionary's texts.</summary>
		[Fact]
		public void TheCardOfADictionaryOfTypicalTextsListsItsTexts()
		{
			DS.OID user;
			using (ISession session = _Site.UserSession())
				user = session.AccessControlManager.RoleManager.ActAsUserOID;
			string text = "Kind regards " + Guid.NewGuid().ToString("N");
			DS.OID dictionary = _Document(TypicalTextSchema.TextDictionary.Category.OID, "Typical texts " + text, user), record;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				record = administrator.ObjectDataManager.CreateObject(dictionary, TypicalTextSchema.TextDictionary.Attributes.TextRecordsHierarchy.Tag,
					ObjectPropertyBuilder.Create(TypicalTextSchema.Text.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(text, TypicalTextSchema.Text.Attributes.Text.Tag),
					ObjectPropertyBuilder.Create("kr", TypicalTextSchema.Text.Attributes.ReplaceShortcut.Tag));

			SiteClient browser = _Site.SignIn();
			SiteResponse texts = ModulePagesTests.Rows(browser, ModulePagesTests.Panel(browser, dictionary, "Dictionaries/TypicalTextContainerControl"));
			Assert.True(texts.Status == HttpStatusCode.OK, texts.Text);
			Assert.True(texts.Body.Contains("data-oid=\"" + record.Text() + "\"") && texts.Text.Contains(text), texts.Body);
		}

		[Fact]
		public void AnAdministratorOpensTheRoutesAndTheHistoryOfARoutedDocument()
		{
			// The administrator turns history on for routed documents (their category inherits the history module's document, as
			// HistoryTests does for folders).
			string login = "webadmin" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user = _Administrator(login);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				if (!administrator.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(RoutesSchema.Document.Category.OID, HistorySchema.Document.Category.OID))
					administrator.ObjectDataManager.CategoriesManager.AppendParentCategories(RoutesSchema.Document.Category.OID, HistorySchema.Document.Category.OID);
			DS.OID document = _Document(RoutesSchema.Document.Category.OID, "Routed " + login, user);

			// The user renames it; the history module records the change in the document's history entry.
			string renamed = "Renamed " + login;
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
			{
				session.ObjectDataManager.SetProperties(document, new[] { ObjectPropertyBuilder.Create(renamed, ObjectsSchema.PropertyTags.DisplayName) });
				DS.TPropertyTag historyTag = HistorySchema.Document.Attributes.ModificationsHistory.Tag;
				for (DateTime until = DateTime.Now.AddSeconds(60); DateTime.Now < until
					&& !Tags.Equals(session.ObjectDataManager.GetProperties(document, new[] { historyTag })[0].PropertyTag, historyTag); Thread.Sleep(500)) { }
			}

			// Its routes (074) and its history (023), the panels of its card.
			SiteClient browser = _Site.SignIn(login);
			SiteResponse routes = ModulePagesTests.Panel(browser, document, "Routes/ShowRoutes");
			Assert.True(routes.Status == HttpStatusCode.OK, routes.Text);
			Assert.DoesNotContain("Application Exception", routes.Body);
			Assert.Contains(document.Text(), routes.Body);
			SiteResponse history = ModulePagesTests.Panel(browser, document, "History/HistoryContainerControl");
			Assert.True(history.Status == HttpStatusCode.OK, history.Text);
			Assert.DoesNotContain("Application Exception", history.Body);
			// The recorded change: its user and its description (the old and the new name).
			Assert.True(history.Text.Contains("Web user " + login) && history.Text.Contains(renamed), history.Text);
		}

		/// <summary>
		/// The digital signatures (045) of a signed document, for an administrator: the card shows the signing buttons, the
		/// signatures panel lists the document's signature with its author.
		/// </summary>
		[Fact]
		public void AnAdministratorOpensTheDigitalSignaturesOfASignedDocument()
		{
			string login = "webadmin" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user = _Administrator(login);
			DS.OID signature, document;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				// A document type that holds digital signatures, as the administrator designs it.
				DS.OID type = administrator.ObjectDataManager.CategoriesManager.CreateCategory(new CategoryDescription
				{
					Name = "Signed " + login, DisplayName = "Signed " + login, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
					CategoryCategoryOID = OIDs.Unspecified,
					Attributes = new[]
					{
						new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
							OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
					},
					ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, SignatureSchema.ObjectWithDigitalSignatures.Category.OID },
				}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
				document = _Document(type, "Signed " + login, user);
				signature = administrator.ObjectDataManager.CreateObject(document, SignatureSchema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag,
					ObjectPropertyBuilder.Create(SignatureSchema.DigitalSignature.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(user, SignatureSchema.DigitalSignature.Attributes.SignatureAuthor.Tag),
					ObjectPropertyBuilder.Create(document, SignatureSchema.DigitalSignature.Attributes.SignedObject.Tag));
			}

			SiteClient browser = _Site.SignIn(login);
			SiteResponse card = browser.Get("ObjectForm/ShowPartial/" + document.Text());
			Assert.True(card.Status == HttpStatusCode.OK, card.Text);
			Assert.True(card.Body.Contains(document.Text() + "-button-sign") && card.Body.Contains("function recheckDigitalSignatureTimer"), card.Body);
			SiteResponse panel = ModulePagesTests.Panel(browser, document, "DigitalSignature/DigitalSignatureContainerControl");
			Assert.True(panel.Status == HttpStatusCode.OK && panel.Body.Contains("-button-check-digital-signature") && panel.Body.Contains("-button-extract-digital-signature"), panel.Text);
			SiteResponse rows = ModulePagesTests.Rows(browser, panel);
			Assert.True(rows.Body.Contains("data-oid=\"" + signature.Text() + "\"") && rows.Text.Contains("Web user " + login), rows.Body);
			// The extract button's dialog page asks whether to pack the signed files in one package.
			SiteResponse extract = browser.PostJson("DigitalSignature/CreateDialogExtractSignature", "{}");
			Assert.True(extract.Status == HttpStatusCode.OK && extract.Body.Contains("checkbox-controls"), extract.Text);
		}
	}
}
