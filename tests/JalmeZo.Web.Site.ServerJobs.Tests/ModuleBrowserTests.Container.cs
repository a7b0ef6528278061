using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// A new mail's To select button (011's address editors, 196's showSelectDialog2 on the address book's picker): the other
		/// user searched, checked and OK is the mail's recipient.
		/// </summary>
		[Fact]
		public void ARecipientChosenThroughTheSelectButtonIsAddressed()
		{
			string other = "rcpt" + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, other);
			_Open("ObjectBrowser");
			_OpenInbox();
			_Wait(By.XPath("//button[contains(@id,'-ButtonNew')]")).Click();
			_Wait(By.CssSelector("button[id$='-button-to']")).Click();
			// The picker's tree of address books and of the users and groups: the users' list.
			_Wait(By.XPath("//div[contains(@class,'dictionariesSelectDialog')]//a[normalize-space()='Users and groups']")).Click();
			By rows = By.XPath("//div[contains(@class,'dictionariesSelectDialog')]//tbody/tr[@data-oid]");
			_Wait(rows);
			_WaitFor(() =>
			{
				_Browser.FindElement(By.CssSelector(".dictionariesSelectDialog input.searchTextEditControl")).SendKeys(other + Keys.Enter);
				return true;
			});
			_WaitFor(() => _Browser.FindElements(rows).Count == 1 && _Browser.FindElement(rows).Text.Contains(other));
			_WaitFor(() =>
			{
				_Browser.FindElement(rows).FindElement(By.CssSelector("input.SelectedRowCheckBox")).Click();
				return true;
			});
			_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
			_Wait(By.XPath("//span[@class='email-span'][contains(.,'Web user " + other + "')]"));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A message in the Inbox flagged through its row's flag (the Message category's PR_FLAG_ICON column, 140's changeFlag,
		/// Mail/SetFlags): the first click sets the question mark (8), stored on the server and shown again in the list, loaded again
		/// from the session's cache, which SetFlags resets (the events that update it may be processed after that load).
		/// </summary>
		[Fact]
		public void AMessageFlaggedInTheInboxIsStored()
		{
			string subject = "Flag report " + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.TPropertyTag flagTag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_FLAG_ICON;
			DS.OID message;
			using (ISession session = _Site.UserSession())
				message = UserFolders.PutMessage(session, UserFolders.Folder(session, "Inbox"), subject);
			_Open("ObjectBrowser");
			_OpenInbox();
			string row = "//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid='" + message.Text() + "']";
			_Wait(By.XPath(row + "//a[contains(@class,'flag')][@data-flag='-1']")).Click();
			using (ISession session = _Site.UserSession())
				_WaitFor(() => session.ObjectDataManager.GetProperties(message, new[] { flagTag })[0] is DS.ObjectProperty property
					&& property.PropertyTag.Type == flagTag.Type && property.Value.GetlVal() == 8);
			// The question mark's image, which the list loaded again draws (the flag clicked keeps the empty image until then).
			_Wait(By.XPath(row + "//a[contains(@class,'flag')][@data-flag='8']/img[contains(@src,'question_mark_blue')]"));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A document whose type has a container of references (113's container drawn from the attribute, with its toolbar): Add
		/// (140's _AddButton, showSelectDialog) opens the picker on the attribute's dictionary, a folder; the folder's other document
		/// checked and OK is linked to the document (addReference, ObjectContainer/AddLinkToObjects) and listed.
		/// </summary>
		[Fact]
		public void LinksAreAddedToADocumentsContainerThroughThePicker()
		{
			string name = "Linked " + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID folder = _Folder(name), document, target;
			DS.TPropertyTag links = _DocumentType(name, "Links", new DS.TPropertyTag { Id = 0, Type = DS.ptmvOID.ConstVal },
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReferences, folder, out DS.OID type);
			using (ISession session = _Site.UserSession())
			{
				document = _Document(session, folder, type, name);
				target = _Document(session, folder, BusinessLogicSchema.Document.Category.OID, "Target " + name);
			}
			_Open("ObjectForm/Show/" + document.Text());
			_Wait(By.XPath("//div[contains(@class,'form-part-title')][contains(normalize-space(),'Links')]")).Click();
			_Wait(By.CssSelector("button[id$='-ButtonAdd']")).Click();
			By row = By.XPath("//div[contains(@class,'selectDialog-list')]//tbody/tr[@data-oid='" + target.Text() + "']//input[contains(@class,'SelectedRowCheckBox')]");
			_WaitFor(() =>
			{
				_Browser.FindElement(row).Click();
				return true;
			});
			_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
			using (ISession session = _Site.UserSession())
				_WaitFor(() => session.ObjectDataManager.GetProperties(document, new[] { links })[0] is DS.ObjectProperty property
					&& property.PropertyTag.Type == links.Type && property.Value.GetMVoidVal().Any(oid => OIDs.Equals(oid, target)));
			_Wait(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid='" + target.Text() + "']"));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A document whose type has a single reference to a dictionary's record (175's editor): its list, opened, loads the
		/// dictionary's records (reloadObjectReferenceEditorValues); the one chosen is saved with the card.
		/// </summary>
		[Fact]
		public void ADictionaryValuePickedInAReferenceEditorIsSaved()
		{
			string name = "Reference " + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID folder = _Folder(name), dictionary, record, document;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			using (ISession session = _Site.UserSession())
			{
				dictionary = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Dictionary.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Dictionary " + name, ObjectsSchema.PropertyTags.DisplayName));
				administrator.ObjectDataManager.AccessControlManager.SetACL(dictionary, session.AccessControlManager.RoleManager.ActAsUserOID, ACL.AllAllowed, ACL.Fields.All);
				record = session.ObjectDataManager.CreateObject(dictionary, BusinessLogicSchema.Dictionary.Attributes.Documents.Tag,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Record " + name, ObjectsSchema.PropertyTags.DisplayName));
			}
			DS.TPropertyTag reference = _DocumentType(name, "Kind", new DS.TPropertyTag { Id = 0, Type = DS.ptOID.ConstVal },
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReference, dictionary, out DS.OID type);
			using (ISession session = _Site.UserSession())
				document = _Document(session, folder, type, name);
			_Open("ObjectForm/Show/" + document.Text());
			_Wait(By.CssSelector("button[id$='button-beginEdit']")).Click();
			string editor = "//div[contains(@class,'ObjectReferenceEditControl')][input[@name='Properties[Kind]']]";
			_Wait(By.XPath(editor + "//div[contains(@class,'chosen-container')][not(contains(@class,'chosen-disabled'))]")).Click();
			_Wait(By.XPath(editor + "//li[contains(@class,'active-result')][normalize-space()='Record " + name + "']")).Click();
			_Wait(By.CssSelector("button[id$='button-endEdit']")).Click();
			using (ISession session = _Site.UserSession())
				_WaitFor(() => session.ObjectDataManager.GetProperties(document, new[] { reference })[0] is DS.ObjectProperty property
					&& property.PropertyTag.Type == reference.Type && OIDs.Equals(property.Value.GetoidVal(), record));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A settings form other than the first (095's localization) saved: the page shown again is that form, with its result.
		/// </summary>
		[Fact]
		public void ASavedSettingsFormIsShownAgain()
		{
			string login = "settings" + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, login);
			_Open("Settings/Show/localizationsettings", login);
			_Wait(By.Id("settingsSubmitButton")).Click();
			_Wait(By.CssSelector(".saveresult"));
			Assert.Equal("localizationsettings", _Browser.FindElement(By.Name("FormUniqueName")).GetAttribute("value"));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A route template's point (074's collaborators on the point's card, with the document routing module's approval point:
		/// <see cref="SchemaModules"/>): its performer adds a collaborator through Add collaborators (196's employeeSelectDialog, 140's
		/// addReference) and takes him off again through Delete (140's deleteObjectDialog2, ObjectContainer/DeleteObjects).
		/// </summary>
		[Collection("Site")]
		public sealed class Collaborators : IClassFixture<SchemaModules>, IDisposable
		{
			readonly ModuleBrowserTests _Page;

			public Collaborators(SiteWithServer site)
			{
				_Page = new ModuleBrowserTests(site);
			}

			[Fact]
			public void ACollaboratorIsAddedToARoutePointAndDeleted()
			{
				string name = "Collaborated " + Guid.NewGuid().ToString("N").Substring(0, 8), login, other;
				DS.OID document, performer, collaborator, point;
				DS.TPropertyTag executors = RoutesSchema.RoutePoint.Attributes.Executors.Tag;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
						ObjectPropertyBuilder.Create(BusinessLogicSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
					performer = SchemaModulePagesTests._Executor(document, out login);
					collaborator = SchemaModulePagesTests._Executor(document, out other);
					DS.OID template = data.CreateObject(RoutesSchema.RoutesTemplates.OID, RoutesSchema.RoutesTemplates.Attributes.Routes.Tag,
						ObjectPropertyBuilder.Create(RoutesSchema.Route.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Route of " + name, ObjectsSchema.PropertyTags.DisplayName));
					point = data.CreateObject(template, RoutesSchema.Route.Attributes.RoutePoints.Tag,
						ObjectPropertyBuilder.Create(EDMSSchema.Approval.EDMS_Approval.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Approve " + name, ObjectsSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(performer, RoutesSchema.RoutePoint.Attributes.Executor.Tag));
					data.AccessControlManager.SetACL(template, performer, ACL.AllAllowed, ACL.Fields.All);
					data.AccessControlManager.SetACL(point, performer, ACL.AllAllowed, ACL.Fields.All);
				}
				Func<ISession, bool> listed = session => session.ObjectDataManager.GetProperties(point, new[] { executors })[0] is DS.ObjectProperty property
					&& property.PropertyTag.Type == executors.Type && property.Value.GetMVoidVal().Any(oid => OIDs.Equals(oid, collaborator));

				_Page._Open("ObjectForm/Show/" + point.Text(), login);
				// The card's collaborators list (its title's icon), loaded as it is opened.
				_Page._Wait(By.XPath("//div[contains(@class,'form-part-title')][img[contains(@src,'users_16')]]")).Click();
				_Page._Wait(By.CssSelector("button[id$='addButtonID']")).Click();
				// The picker opens on the performer's department: the collaborator's is opened in its tree of departments.
				_Page._Wait(By.XPath("//div[contains(@class,'dictionariesSelectDialog')]//li[contains(@class,'jstree-closed')]/ins")).Click();
				_Page._Wait(By.XPath("//div[contains(@class,'dictionariesSelectDialog')]//a[normalize-space()='Discussion " + other.Substring("recipient".Length) + "']")).Click();
				By row = By.XPath("//div[contains(@class,'dictionariesSelectDialog')]//tbody/tr[@data-oid='" + collaborator.Text() + "']//input[contains(@class,'SelectedRowCheckBox')]");
				_Page._WaitFor(() =>
				{
					_Page._Browser.FindElement(row).Click();
					return true;
				});
				_Page._Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
				using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
				{
					_Page._WaitFor(() => listed(session));
					By listedRow = By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid='" + collaborator.Text() + "']");
					_Page._Wait(listedRow).FindElement(By.CssSelector("input.SelectedRowCheckBox")).Click();
					_Page._Wait(By.CssSelector("button[id$='-ButtonDelete']")).Click();
					_Page._Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
					_Page._WaitFor(() => !listed(session));
					_Page._WaitFor(() => _Page._Browser.FindElements(listedRow).Count == 0);
				}
				_Page._AssertNoScriptErrors();
			}

			public void Dispose()
			{
				_Page.Dispose();
			}
		}

		static DS.OID _Document(ISession session, DS.OID folder, DS.OID type, string name)
		{
			return session.ObjectDataManager.CreateObject(folder, BusinessLogicSchema.Folder.Attributes.Documents.Tag,
				ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
		}

		/// <summary>A document type of the business logic, made by the administrator, with one attribute of that type and format, its dictionary given.</summary>
		static DS.TPropertyTag _DocumentType(string name, string attribute, DS.TPropertyTag tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat format,
			DS.OID dictionary, out DS.OID type)
		{
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				type = administrator.ObjectDataManager.CategoriesManager.CreateCategory(new CategoryDescription
				{
					Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
					ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID },
					Attributes = new[]
					{
						new AttributeDescription(attribute, attribute, "", true, tag, (int)format, BusinessLogicSchema.Document.Category.OID, OIDs.Unspecified, dictionary,
							OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
					}
				}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
				return administrator.ObjectDataManager.CategoriesManager.GetCategoryDescription(type, CategoryDescription.Fields.All, AttributeDescription.Fields.All, false)
					.Attributes.Single(a => a.Name == attribute).Tag;
			}
		}

		/// <summary>A business-logic folder at the root, made by the administrator, which the site's user may do all in.</summary>
		DS.OID _Folder(string name)
		{
			using (ISession session = _Site.UserSession())
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID folder = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Folder " + name, ObjectsSchema.PropertyTags.DisplayName));
				administrator.ObjectDataManager.AccessControlManager.SetACL(folder, session.AccessControlManager.RoleManager.ActAsUserOID, ACL.AllAllowed, ACL.Fields.All);
				return folder;
			}
		}
	}
}
