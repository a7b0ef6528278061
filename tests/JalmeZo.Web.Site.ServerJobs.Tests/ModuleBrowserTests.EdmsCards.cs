using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using EdmsTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using HomeFolders = Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Schema.Objects;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Projectable = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Projectable;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using Versions = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		// 096's "Projecting and publishing": a business-logic document with version (Category.Document.Projecting.xml).
		static readonly DS.OID Projecting = OIDs.FromString("0000000450D3222AE9714154B1005DE843EB39C0");

		/// <summary>
		/// An employee (<see cref="ObleroModule"/>: the EDMS module, 034, beside the business logic) opens a document of his own of a type
		/// that is a projectable (096's base projectable document) and versioned document: its versions panel (152's version journal)
		/// lists its first version; Create project (licence value EDMS_Projects) makes a new document of his projects folder on its base, whose
		/// card opens. The card's transfer button is enabled (its owner is the user).
		/// </summary>
		[Fact]
		public void AProjectableDocumentsVersionsAreListedAndAProjectIsMadeOnItsBase()
		{
			using (var modules = new ObleroModule())
			{
				string name = "Projectable " + modules.Login;
				DS.OID type, folder, projects, document;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					type = data.CategoriesManager.CreateCategory(new CategoryDescription
					{
						Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
						ParentCategoryOIDs = new[] { Projectable.CategoryID, Projecting },
						Attributes = new[]
						{
							new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
								OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
						}
					}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
					folder = _Folder(data, "Folder " + name, modules.User);
					projects = _Folder(data, "Projects " + name, modules.User);
					data.SetProperties(projects, ObjectPropertyBuilder.Create(new[] { type }, BusinessLogicSchema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag));
					data.SetProperties(modules.User, ObjectPropertyBuilder.Create(projects, EdmsTags.User_ProjectSubsystem.Projects));
				}
				using (ISession user = SiteWithServer.Session(modules.Login, SiteWithServer.Password))
					document = user.ObjectDataManager.CreateObject(folder, BusinessLogicSchema.Folder.Attributes.Documents.Tag,
						ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(true, Versions.TrackVersions.Tag));
				_Open("ObjectBrowser/Show/" + document.Text(), modules.Login);
				// The transfer button, enabled on a document of the user's own.
				_Wait(By.CssSelector("button[id$='-ButtonTransferDocument']:enabled"));
				// The versions panel (its title's icon): the journal's list holds the first version.
				_Wait(By.XPath("//div[contains(@class,'form-part-title')][img[contains(@src,'newVersion_16')]]")).Click();
				DS.TPropertyTag journal = Versions.VersionsJournal.Tag;
				_Wait(By.XPath(string.Format("//tbody[@id='{0}_0x{1:X4}{2:X4}-ObjectList']/tr[@data-oid]", document.Text(), (ushort)journal.Id, (ushort)journal.Type)));

				// Create project: a new document of the projects folder, on the base of this one, whose card opens.
				_Wait(By.CssSelector("button[id$='-ButtonCreateProject']")).Click();
				// The new document's card, of the type the projects folder takes.
				_WaitFor(() => _Browser.Url.Contains("/ObjectForm/Show/"));
				_Wait(By.XPath("//input[starts-with(@value,'" + name + " (')]"));

				_AssertNoScriptErrors();
			}
		}

		/// <summary>
		/// The card's transfer button: the owner of a projectable document, an employee of a department, picks another employee of his
		/// department in the employee picker (the department's list, opened in the departments' tree) and hands the document over: its
		/// owner is the other employee.
		/// </summary>
		[Fact]
		public void ADocumentIsHandedOverToAnotherEmployeeOfTheDepartment()
		{
			using (var modules = new ObleroModule())
			{
				string name = "Transferred " + modules.Login;
				DS.OID type, folder, taker, document;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					type = data.CategoriesManager.CreateCategory(new CategoryDescription
					{
						Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
						ParentCategoryOIDs = new[] { Projectable.CategoryID },
						Attributes = new[]
						{
							new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
								OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
						}
					}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
					folder = _Folder(data, "Folder " + name, modules.User);
					DS.OID department = data.GetProperties(modules.User, new[] { BusinessLogicSchema.Employee.Attributes.Department.Tag })[0].Value.GetoidVal();
					taker = SiteWithServer.CreateUser(administrator, "taker" + modules.Login);
					data.SetProperties(taker, ObjectPropertyBuilder.Create(BusinessLogicSchema.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
					data.AddChild(taker, BusinessLogicSchema.Employee.Attributes.Department.Tag, department);
					data.SetProperties(taker, ObjectPropertyBuilder.Create(BusinessLogicSchema.EmployeeState.States.Active.OID, BusinessLogicSchema.Employee.Attributes.State.Tag));
				}
				using (ISession user = SiteWithServer.Session(modules.Login, SiteWithServer.Password))
				{
					document = user.ObjectDataManager.CreateObject(folder, BusinessLogicSchema.Folder.Attributes.Documents.Tag,
						ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
				}
				_Open("ObjectBrowser/Show/" + document.Text(), modules.Login);
				_Wait(By.CssSelector("button[id$='-ButtonTransferDocument']:enabled")).Click();
				string dialog = "//div[contains(@class,'dictionariesSelectDialog')]", row = dialog + "//tbody/tr[@data-oid='" + taker.Text() + "']";
				_Wait(By.XPath(dialog + "//li[@id='" + BusinessLogicSchema.DepartmentDictionary.Folder.OID.Text() + "']/ins")).Click();
				_Wait(By.XPath(dialog + "//a[normalize-space()='Department " + modules.Login + "']")).Click();
				_WaitFor(() =>
				{
					_Browser.FindElement(By.XPath(row + "//input[contains(@class,'SelectedRowCheckBox')]")).Click();
					return true;
				});
				_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
					_WaitFor(() => OIDs.Equals(administrator.ObjectDataManager.AccessControlManager.GetOwner(document), taker));
				_AssertNoScriptErrors();
			}
		}

		/// <summary>
		/// The home folders' card (152's home folder finder in place of the folder's card): an employee types a document's identifier
		/// and opens it: the document's card is shown.
		/// </summary>
		[Fact]
		public void ADocumentIsFoundByItsIdentifierOnTheHomeFoldersCard()
		{
			using (var modules = new ObleroModule())
			{
				string name = "Found " + modules.Login;
				DS.OID document;
				int id;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					document = data.CreateObject(_Folder(data, "Folder " + name, modules.User), BusinessLogicSchema.Folder.Attributes.Documents.Tag,
						ObjectPropertyBuilder.Create(BusinessLogicSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
					data.AccessControlManager.SetACL(HomeFolders.UsersHomeFolders, modules.User, new ACL { Read = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed }, ACL.Fields.Read);
					id = data.GetIdByOID(document);
				}
				_Open("ObjectBrowser/Show/" + HomeFolders.UsersHomeFolders.Text(), modules.Login);
				_Wait(By.CssSelector("input[id$='-HomeFolderFinder-value']")).SendKeys(id.ToString());
				_Browser.FindElement(By.CssSelector("button[id$='-HomeFolderFinder-open']")).Click();
				_Wait(By.XPath("//input[@value='" + name + "']"));
				_AssertNoScriptErrors();
			}
		}

		static DS.OID _Folder(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager data, string name, DS.OID user)
		{
			DS.OID folder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(BusinessLogicSchema.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
			data.AccessControlManager.SetACL(folder, user, ACL.AllAllowed, ACL.Fields.All);
			return folder;
		}
	}
}
