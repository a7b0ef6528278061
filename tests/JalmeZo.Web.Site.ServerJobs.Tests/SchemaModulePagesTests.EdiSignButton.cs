using System;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using AccountOptions = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccountOptions;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.User;
using EDISchema = Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using ObjectWithAttachedFile = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public partial class SchemaModulePagesTests
	{
		/// <summary>
		/// The EDI sign button in the browser (017's Scripts.EDIDigitalSignButton.js): an EDI operator of a department with EDI enabled,
		/// whose exchange service (stubs/EdiExchangeService) makes the receipt, opens the card of a document delivered through EDI,
		/// clicks its Reject, gives the reason and accepts; the receipt's sign dialog looks for key media with the vendor's library
		/// (stubs/euscp finds none), says so in the module's own text and keeps its Sign disabled, with no script error.
		/// </summary>
		[Fact]
		public void TheEdiSignButtonTellsAnOperatorWithoutKeyMediaSo()
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 8), login = "edioperator" + id;
			using (var service = new EdiExchangeService.ExchangeService())
			{
				DS.OID document;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					IObjectDataManager data = administrator.ObjectDataManager;
					DS.OID folder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
						ObjectPropertyBuilder.Create(BusinessLogicSchema.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("EDI incoming (registration) " + id, ObjectsSchema.PropertyTags.DisplayName));
					DS.OID department = data.CreateObject(BusinessLogicSchema.DepartmentDictionary.Folder.OID, BusinessLogicSchema.DepartmentDictionary.Attributes.Departments.Tag,
						ObjectPropertyBuilder.Create(BusinessLogicSchema.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(BusinessLogicSchema.Templates.Department, BusinessLogicSchema.Department.Attributes.Template.Tag),
						ObjectPropertyBuilder.Create("EDI " + id, ObjectsSchema.PropertyTags.DisplayName));
					// The department's EDI settings, as 176's settings page sets them.
					data.SetProperties(department, new[] {
						ObjectPropertyBuilder.Create(folder, EDMS.PropertyTags.Department_EDMS.InboxFolderForRegistration),
						ObjectPropertyBuilder.Create(true, EDISchema.Settings.IntegrationEnabled.Tag),
						ObjectPropertyBuilder.Create(service.Url + "/", EDISchema.Settings.URL.Tag),
						ObjectPropertyBuilder.Create("3" + (Math.Abs(id.GetHashCode()) % 10000000).ToString("D7"), EDISchema.Settings.Edrpou.Tag) });
					DS.OID employee = OIDs.NewOID(0);
					new Employee(administrator, "EDI operator " + id, login, SiteWithServer.Password, employee, department, ExecutorTemplate)
					{ CategoryID = BusinessLogicSchema.Employee.Category.OID, UserOptions = AccountOptions.None }.Validate();
					administrator.AccessControlManager.GroupManagment.AddUsers(EDIOperators, employee);

					// A document as 002's incoming-documents task files it: the sender's form and EDRPOU code, the package's name and body,
					// its signed file, which is the document's image body.
					document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
						ObjectPropertyBuilder.Create(data.CategoriesManager.FindCategories(_DocumentType("JalmeZo.EDI.Incoming.Document"))[0], ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Invoice " + id, ObjectsSchema.PropertyTags.DisplayName));
					DS.OID file = data.CreateObject(document, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag,
						ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Invoice " + id + ".pdf", ObjectsSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create("Invoice " + id + ".pdf", Attachment.PR_ATTACH_LONG_FILENAME),
						ObjectPropertyBuilder.Create(Encoding.ASCII.GetBytes("%PDF-1.4\n% Invoice " + id + "\n%%EOF\n"), EDISchema.AttachedFileExtender.Attributes.BodyWithSignature.Tag));
					data.SetProperties(document, new[] {
						ObjectPropertyBuilder.Create("J1201001", EDISchema.DocumentIncoming.Attributes.CharCode.Tag),
						ObjectPropertyBuilder.Create("12345678", EDISchema.DocumentIncoming.Attributes.Edrpou.Tag),
						ObjectPropertyBuilder.Create("Invoice " + id + ".xml", EDISchema.DocumentIncoming.Attributes.ResultUniqueFileName.Tag),
						ObjectPropertyBuilder.Create(Encoding.UTF8.GetBytes("<DECLAR><DOCNAME>Invoice " + id + "</DOCNAME></DECLAR>"), EDISchema.DocumentIncoming.Attributes.MedocBody.Tag),
						ObjectPropertyBuilder.Create(file, EDISchema.DocumentIncoming.Attributes.ImageBody.Tag) });
					foreach (DS.OID shown in new[] { document, file })
						data.AccessControlManager.SetACL(shown, employee, ACL.AllAllowed, ACL.Fields.All);
				}

				var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
				options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-dev-shm-usage", "--window-size=1280,900");
				options.SetLoggingPreference(LogType.Browser, LogLevel.All);
				ChromeDriverService driver = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
				driver.HideCommandPromptWindow = true;
				var browser = new ChromeDriver(driver, options, TimeSpan.FromSeconds(120));
				try
				{
					Func<By, IWebElement> shown = by => BrowserTests.Until(browser, b => b.FindElements(by).FirstOrDefault(element => element.Displayed), by.ToString());
					browser.Navigate().GoToUrl(_Site.Url + "ObjectBrowser/Show/" + document.Text());
					browser.FindElement(By.Id("Login")).SendKeys(login);
					browser.FindElement(By.Id("Password")).SendKeys(SiteWithServer.Password);
					browser.FindElement(By.Id("connectButton")).Click();
					shown(By.Id("EDI-RejectDocument")).Click();
					shown(By.CssSelector(".rejection-comment textarea")).SendKeys("The sum is wrong");
					shown(By.XPath("//div[contains(@class,'ui-dialog')][.//div[contains(@class,'rejection-comment')]]//div[contains(@class,'ui-dialog-buttonpane')]//button")).Click();
					IWebElement message = shown(By.CssSelector(".EDISignDialog-message.alert-danger"));
					Assert.Equal((string)browser.ExecuteScript("return EDILocalizationText.NoKeyMedia;"), message.Text);
					Assert.False(browser.FindElement(By.CssSelector(".EDISignDialog .SignCloseButton")).Enabled);
					// The receipt the dialog was to sign: made by the department's service.
					Assert.Contains("/ptn/makekvt", service.Requests);
					// The modules' registered images (Content.Images.*.png) stand in no file yet: their 404s are no script error.
					var errors = browser.Manage().Logs.GetLog(LogType.Browser).Where(entry => entry.Level == LogLevel.Severe).Select(entry => entry.Message)
						.Where(m => !(m.Contains("/Content/Temp/") && m.Contains(".png - Failed to load resource"))).ToList();
					Assert.True(errors.Count == 0, string.Join("\n", errors));
				}
				finally
				{
					browser.Quit();
				}
			}
		}
	}
}
