using System;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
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
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>EDI (017) in the browser, with the EDI module (002) in the server's embedded loader (<see cref="SchemaModules"/>).</summary>
		[Collection("Site")]
		public sealed class EDI : IClassFixture<SchemaModules>, IDisposable
		{
			static readonly DS.OID EDIOperators = OIDs.FromString("000000005D9F1C7E832C493E8CEB2B5BA639113E");
			static readonly DS.OID ExecutorTemplate = OIDs.FromString("000000040D69CE6A31DB4090982779BA914A66E3");

			readonly ModuleBrowserTests _Page;

			public EDI(SiteWithServer site)
			{
				_Page = new ModuleBrowserTests(site);
			}

			/// <summary>
			/// An EDI operator of a department with EDI enabled opens an outgoing document (its correspondent has an EDRPOU code, its PDF
			/// is signed by the operator) and clicks its card's Send: the exchange service (stubs/EdiExchangeService) makes the document's
			/// XML body and PDF, the send dialog lists the operator as the author who signed every file, and, the operator checked and
			/// the dialog accepted, the sign dialog looks for key media (stubs/euscp finds none) and says so.
			/// </summary>
			[Fact]
			public void AnOutgoingDocumentIsSentFromItsCardToTheExchange()
			{
				string id = Guid.NewGuid().ToString("N").Substring(0, 8), login = "edisender" + id;
				using (var service = new EdiExchangeService.ExchangeService())
				{
					DS.OID document, employee = OIDs.NewOID(0);
					using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
					{
						var data = administrator.ObjectDataManager;
						DS.OID folder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
							ObjectPropertyBuilder.Create(BusinessLogicSchema.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
							ObjectPropertyBuilder.Create("EDI incoming (registration) " + id, ObjectsSchema.PropertyTags.DisplayName));
						DS.OID department = data.CreateObject(BusinessLogicSchema.DepartmentDictionary.Folder.OID, BusinessLogicSchema.DepartmentDictionary.Attributes.Departments.Tag,
							ObjectPropertyBuilder.Create(BusinessLogicSchema.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
							ObjectPropertyBuilder.Create(BusinessLogicSchema.Templates.Department, BusinessLogicSchema.Department.Attributes.Template.Tag),
							ObjectPropertyBuilder.Create("EDI sender " + id, ObjectsSchema.PropertyTags.DisplayName));
						data.SetProperties(department, new[] {
							ObjectPropertyBuilder.Create(folder, EDMS.PropertyTags.Department_EDMS.InboxFolderForRegistration),
							ObjectPropertyBuilder.Create(true, EDISchema.Settings.IntegrationEnabled.Tag),
							ObjectPropertyBuilder.Create(service.Url + "/", EDISchema.Settings.URL.Tag),
							ObjectPropertyBuilder.Create("3" + (Math.Abs(id.GetHashCode()) % 10000000).ToString("D7"), EDISchema.Settings.Edrpou.Tag) });
						new Employee(administrator, "EDI sender " + id, login, SiteWithServer.Password, employee, department, ExecutorTemplate)
						{ CategoryID = BusinessLogicSchema.Employee.Category.OID, UserOptions = AccountOptions.None }.Validate();
						administrator.AccessControlManager.GroupManagment.AddUsers(EDIOperators, employee);

						// The document type's EDI template (176's type settings), the correspondent, the document and its PDF signed by the operator.
						DS.OID type = data.CategoriesManager.FindCategories(SchemaModulePagesTests._DocumentType("JalmeZo.EDI.Outgoing.Document"))[0];
						data.SetProperties(type, new[] {
							ObjectPropertyBuilder.Create("J1201001", EDISchema.DocumentTypeExtender.Attributes.TemplateCode.Tag),
							ObjectPropertyBuilder.Create("1", EDISchema.DocumentTypeExtender.Attributes.TemplateVersion.Tag),
							ObjectPropertyBuilder.Create("12345678", EDISchema.DocumentTypeExtender.Attributes.EDRPOUTemplateOwner.Tag) });
						DS.OID correspondent = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
							ObjectPropertyBuilder.Create(BusinessLogicSchema.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
							ObjectPropertyBuilder.Create("Counterparty " + id, ObjectsSchema.PropertyTags.DisplayName),
							ObjectPropertyBuilder.Create("2" + (Math.Abs(id.GetHashCode()) % 10000000).ToString("D7"), EDMS.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE));
						document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
							ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
							ObjectPropertyBuilder.Create("Act " + id, ObjectsSchema.PropertyTags.DisplayName),
							ObjectPropertyBuilder.Create(new[] { correspondent }, EDMS.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS));
						DS.OID file = data.CreateObject(document, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag,
							ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
							ObjectPropertyBuilder.Create("Act " + id + ".pdf", ObjectsSchema.PropertyTags.DisplayName),
							ObjectPropertyBuilder.Create("Act " + id + ".pdf", Attachment.PR_ATTACH_LONG_FILENAME),
							ObjectPropertyBuilder.Create(Encoding.ASCII.GetBytes("%PDF-1.4\n% Act " + id + "\n%%EOF\n"), Attachment.PR_ATTACH_DATA_BIN));
						DS.OID signature = data.CreateObject(file, SignatureSchema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag,
							ObjectPropertyBuilder.Create(SignatureSchema.DigitalSignature.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
							ObjectPropertyBuilder.Create("Act " + id + ".pdf.p7s", SignatureSchema.DigitalSignature.Attributes.SeparateSignatureFile.Tag),
							ObjectPropertyBuilder.Create(file, SignatureSchema.DigitalSignature.Attributes.SignedObject.Tag),
							ObjectPropertyBuilder.Create(employee, SignatureSchema.DigitalSignature.Attributes.SignatureAuthor.Tag));
						foreach (DS.OID shown in new[] { document, file, signature, correspondent })
							data.AccessControlManager.SetACL(shown, employee, ACL.AllAllowed, ACL.Fields.All);
					}

					_Page._Open("ObjectBrowser/Show/" + document.Text(), login);
					// The card's send records panel (its title's icon), where it is not the card's first panel, whose toolbar is the card's.
					By send = By.Id("EDI-SendDocument"), panel = By.XPath("//div[contains(@class,'form-part-title')][img[contains(@src,'Sending_EDI_image')]]");
					_Page._WaitFor(() => _Page._Browser.FindElements(send).Concat(_Page._Browser.FindElements(panel)).Any(element => element.Displayed));
					if (!_Page._Browser.FindElements(send).Any(element => element.Displayed))
						_Page._Wait(panel).Click();
					_Page._Wait(send).Click();
					// The send dialog: the authors who signed every file, the operator among them.
					_Page._Wait(By.CssSelector("#ul-checkboxes input[value='" + employee.Text() + "']")).Click();
					_Page._Wait(By.XPath("//div[contains(@class,'ui-dialog')][.//ul[@id='ul-checkboxes']]//div[contains(@class,'ui-dialog-buttonpane')]//button")).Click();
					IWebElement message = _Page._Wait(By.CssSelector(".EDISignDialog-message.alert-danger"));
					Assert.Equal((string)_Page._Browser.ExecuteScript("return EDILocalizationText.NoKeyMedia;"), message.Text);
					// The document's XML body and PDF that the dialog was to sign: made by the department's exchange service.
					Assert.Contains("/ptn/makexmldoc", service.Requests);
					_Page._AssertNoScriptErrors();
				}
			}

			public void Dispose()
			{
				_Page.Dispose();
			}
		}
	}
}
