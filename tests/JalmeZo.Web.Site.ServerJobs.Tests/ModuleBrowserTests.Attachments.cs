using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using AttachedFiles = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// A document's attachments on its card (101's container): the files checked are downloaded as one zip file (Download:
		/// Attachment/PrepareDownload, then Attachment/Download); Insert template's picker lists the document type's Word templates,
		/// the one chosen is filled by the business logic and attached to the document (Attachment/InsertTemplate).
		/// </summary>
		[Fact]
		public void ADocumentsAttachmentsAreDownloadedAndATemplateIsInsertedAsOne()
		{
			string login = "files" + Guid.NewGuid().ToString("N").Substring(0, 8), name = "Contract " + login;
			DS.OID document, template;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID user = SiteWithServer.CreateUser(administrator, login);
				var data = administrator.ObjectDataManager;
				// A document type as the administrator designs it: documents with files, the type keeping its report templates.
				DS.OID type = data.CategoriesManager.CreateCategory(new CategoryDescription
				{
					Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
					CategoryCategoryOID = ObjectWithReports.Category.OID, ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, AttachedFiles.Category.OID },
					Attributes = new[]
					{
						new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)AttributeFormat.String,
							OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
					}
				}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
				template = data.CreateObject(type, ObjectWithReports.Attributes.Templates.Tag,
					ObjectPropertyBuilder.Create(ReportWinWord.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Cover letter", ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create("cover.docx", ReportWinWord.Attributes.TemplateFileName.Tag));
				// Its Word file and its settings (no fields), the files of the template (its message attachments).
				_AttachFile(data, template, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, "cover.docx", _WordFile("Cover letter"));
				_AttachFile(data, template, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, "cover.xml", Encoding.UTF8.GetBytes("<TemplateFieldSettings />"));
				data.SetProperties(template, new[] { ObjectPropertyBuilder.Create("cover.xml", ReportWinWord.Attributes.TemplateSettingsFileName.Tag) });
				document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
				_AttachFile(data, document, AttachedFiles.Attributes.AttachedFiles.Tag, "terms.txt", Encoding.UTF8.GetBytes("The terms."));
				foreach (DS.OID oid in new[] { document, template })
					data.AccessControlManager.SetACL(oid, user, ACL.AllAllowed, ACL.Fields.All);
			}
			string downloads = Path.Combine(Path.GetTempPath(), "downloads-" + login);
			Directory.CreateDirectory(downloads);
			_Browser.ExecuteCdpCommand("Browser.setDownloadBehavior", new System.Collections.Generic.Dictionary<string, object> { { "behavior", "allow" }, { "downloadPath", downloads } });

			_Open("ObjectForm/Show/" + document.Text(), login);
			// The card's attached files (its part's title), the file's row checked, Download: the zip file holds it.
			_Wait(By.XPath("//div[contains(@class,'form-part-title')][normalize-space()='Attachments']")).Click();
			_Wait(By.XPath("//tr[@data-oid][contains(.,'terms.txt')]//input[contains(@class,'SelectedRowCheckBox')]")).Click();
			_Wait(By.CssSelector("button[id$='-button-download-attachments']")).Click();
			string zip = Path.Combine(downloads, "attachments.zip");
			_WaitFor(() => File.Exists(zip));
			using (ZipArchive archive = ZipFile.OpenRead(zip))
				Assert.Equal("The terms.", new StreamReader(archive.Entries.Single(entry => entry.Name == "terms.txt").Open()).ReadToEnd());

			// Insert template: the type's template chosen in the picker is attached under its file's name.
			// (Clicked as a script clicks it: the Download button's tooltip may still cover it.)
			_Browser.ExecuteScript("arguments[0].click();", _Wait(By.XPath("//button[img[contains(@src,'DocumentTemplateAttachment')]]")));
			_Wait(By.XPath("//div[contains(@class,'dictionariesSelectDialog')]//tr[@data-oid='" + template.Text() + "']//input[contains(@class,'SelectedRowCheckBox')]")).Click();
			_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
			// (An error the server answers is shown in a message dialog.)
			By error = By.CssSelector(".message-dialog .alert-danger");
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
				_WaitFor(() => _Browser.FindElements(error).Any() || session.ObjectDataManager.GetChildren(new[] { document }, new[] { AttachedFiles.Attributes.AttachedFiles.Tag },
					default(DS.TableRestriction), default(DS.SortOrderSet)).Any(file => session.ObjectDataManager.GetObjectDisplayName(file) == "cover.docx"));
			Assert.Empty(_Browser.FindElements(error).Select(element => element.Text));
			_AssertNoScriptErrors();
		}

		static void _AttachFile(IObjectDataManager data, DS.OID owner, DS.TPropertyTag tag, string fileName, byte[] body)
		{
			DS.OID file = data.CreateObject(owner, tag,
				ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(fileName, ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_FILENAME),
				ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_FILENAME));
			using (var stream = data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
				stream.Write(body, 0, body.Length);
		}

		/// <summary>A Word document of one paragraph of text.</summary>
		static byte[] _WordFile(string text)
		{
			using (var memory = new MemoryStream())
			{
				using (var archive = new ZipArchive(memory, ZipArchiveMode.Create, true))
				{
					Action<string, string> part = (path, xml) =>
					{
						using (var writer = new StreamWriter(archive.CreateEntry(path).Open(), new UTF8Encoding(false)))
							writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
					};
					part("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
						"<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
					part("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"R1\" " +
						"Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
					part("word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p><w:r><w:t>" + text +
						"</w:t></w:r></w:p></w:body></w:document>");
				}
				return memory.ToArray();
			}
		}
	}
}
