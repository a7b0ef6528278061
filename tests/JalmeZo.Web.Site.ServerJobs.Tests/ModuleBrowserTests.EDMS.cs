using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EdmsTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using RegistrationFolder = Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.ToRegistrationFolder;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// A registrar (an employee of a department, in the Registers group) opens a document of his department's registration folder
		/// (the EDMS department's InboxFolderForRegistration) and registers it on its card: the registration list's Register button (152)
		/// opens the new registration record's form, where the registrar enters the number and saves it; the business logic (134)
		/// registers the document under it. The EDMS module (034), which the registrable document's card asks, runs beside 134 in the
		/// server's embedded loader (<see cref="ObleroModule"/>, whose user is an employee of a department).
		/// </summary>
		[Fact]
		public void ARegistrarRegistersADocumentOfHisRegistrationFolderOnItsCard()
		{
			using (var modules = new ObleroModule())
			{
				DS.OID folder, document;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					DS.OID department = data.GetProperties(modules.User, BusinessLogicSchema.Employee.Attributes.Department.Tag)[0].Value.GetoidVal();
					folder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
						ObjectPropertyBuilder.Create(RegistrationFolder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("For registration " + modules.Login, ObjectsSchema.PropertyTags.DisplayName));
					data.SetProperties(department, new[] { ObjectPropertyBuilder.Create(folder, EdmsTags.Department_EDMS.InboxFolderForRegistration) });
					data.AccessControlManager.SetACL(folder, modules.User, ACL.AllAllowed, ACL.Fields.All);
					administrator.AccessControlManager.GroupManagment.AddUsers(Registration.Groups.Registrators, modules.User);
				}
				using (ISession registrar = SiteWithServer.Session(modules.Login, SiteWithServer.Password))
					document = registrar.ObjectDataManager.CreateObject(folder, BusinessLogicSchema.Folder.Attributes.Documents.Tag,
						ObjectPropertyBuilder.Create(Registration.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Letter " + modules.Login, ObjectsSchema.PropertyTags.DisplayName));

				_Open("ObjectBrowser/Show/" + document.Text(), modules.Login);
				// The card's registration list (its title's icon), loaded as it is opened; its Register button.
				_Wait(By.XPath("//div[contains(@class,'form-part-title')][img[contains(@src,'DocumentRegistration_16x16')]]")).Click();
				_Wait(By.XPath("//button[contains(@id,'-registrButton')]")).Click();
				string number = "R-" + modules.Login;
				IWebElement editor = _Wait(By.CssSelector(".edms-object-dialog input[name$='[NewNumber]']"));
				editor.Clear();
				editor.SendKeys(number);
				_Browser.FindElement(By.CssSelector(".edms-object-dialog button.saveButton")).Click();

				// The document holds the registration record of the registrar's department with the number, and is registered.
				using (ISession registrar = SiteWithServer.Session(modules.Login, SiteWithServer.Password))
				{
					var data = registrar.ObjectDataManager;
					DS.TPropertyTag numberTag = Registration.RegistrationRecord.Attributes.RegNumber.Tag;
					_WaitFor(() => data.GetChildren(new[] { document }, new[] { Registration.Document.Attributes.RegistrationRecords.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet))
						.Select(record => data.GetProperties(record, new[] { numberTag })[0])
						.Any(property => Tags.Equals(property.PropertyTag, numberTag) && property.Value.GetstrVal() == number));
					Assert.Equal(number, data.GetProperties(document, new[] { Registration.Document.Attributes.RegNumber.Tag })[0].Value.GetstrVal());
				}
				_AssertNoScriptErrors();
			}
		}
	}
}
