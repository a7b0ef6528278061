using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.Reporting.Templates;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using DocumentSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin.Tests
{
    // "Fill template" of the Word template plug-in (081), loaded by the client from its Plugins folder, in a client whose server has the
    // business-logic module (134) beside it: a document's Word file is filled from its document type's template with the document's
    // fields (a number in words, 013's settings and Dravodor.Formatters), by the module. The template card's editor, through Word's
    // stand-in, in TemplateEditorJobTests.cs.
    public partial class FillTemplateJobTests : IClassFixture<BusinessLogicClient>
    {
        static readonly DS.OID ObjectWithAttachedFileCategoryOID = OIDs.FromString("00000004057372B535F340EF8838F83FDA87273B");
        const string FillTemplate = "ConvertToPDFPhantomForm._ActionFillTemplate";
        const string WordNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        readonly BusinessLogicClient _Client;

        public FillTemplateJobTests(BusinessLogicClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.MSWordTemplate.Plugin");
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        /// <summary>A Word document whose one paragraph holds a field named "Quantity" (begin, instruction, separate, result, end).</summary>
        static byte[] WordFile()
        {
            return WordFile("<w:r><w:t xml:space=\"preserve\">Quantity: </w:t></w:r><w:r><w:fldChar w:fldCharType=\"begin\"/></w:r>" +
                "<w:r><w:instrText xml:space=\"preserve\"> DOCVARIABLE \"Quantity\" </w:instrText></w:r><w:r><w:fldChar w:fldCharType=\"separate\"/></w:r>" +
                "<w:r><w:t>[Quantity]</w:t></w:r><w:r><w:fldChar w:fldCharType=\"end\"/></w:r>");
        }

        /// <summary>A Word document of one paragraph, of the runs.</summary>
        static byte[] WordFile(string runs)
        {
            using (var memory = new MemoryStream())
            {
                using (Package package = Package.Open(memory, FileMode.Create))
                {
                    var uri = new Uri("/word/document.xml", UriKind.Relative);
                    PackagePart part = package.CreatePart(uri, "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
                    using (var writer = new StreamWriter(part.GetStream(), new UTF8Encoding(false)))
                        writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><w:document xmlns:w=\"" + WordNamespace + "\"><w:body><w:p>" +
                            runs + "</w:p></w:body></w:document>");
                    package.CreateRelationship(uri, TargetMode.Internal, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");
                }
                return memory.ToArray();
            }
        }

        static string DocumentText(byte[] file)
        {
            using (Package package = Package.Open(new MemoryStream(file), FileMode.Open, FileAccess.Read))
            using (var reader = new StreamReader(package.GetPart(new Uri("/word/document.xml", UriKind.Relative)).GetStream()))
                return reader.ReadToEnd();
        }

        DS.OID Attach(DS.OID owner, string fileName, byte[] body)
        {
            DS.OID file = Data.CreateObject(owner, Message.PR_MESSAGE_ATTACHMENTS,
                ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(fileName, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_FILENAME),
                ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_FILENAME));
            using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
                stream.Write(body, 0, body.Length);
            return file;
        }

        byte[] Body(DS.OID file)
        {
            using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read))
                return stream.ReadData((int)stream.Size);
        }

        /// <summary>A document type as the administrator designs it: documents with files and a quantity; the type keeps its report
        /// templates.</summary>
        DS.OID DocumentType(string typeName, out DS.TPropertyTag quantity)
        {
            DS.OID type = Data.CategoriesManager.CreateCategory(new CategoryDescription
            {
                Name = typeName, DisplayName = typeName, Description = "", CategoryOID = OIDs.Unspecified,
                DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = ObjectWithReports.Category.OID,
                ParentCategoryOIDs = new[] { DocumentSchema.Category.OID, ObjectWithAttachedFileCategoryOID },
                Attributes = new[]
                {
                    new AttributeDescription("Quantity", "Quantity", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptLong.ConstVal }, (int)AttributeFormat.Int32,
                        OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
                }
            }, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
            quantity = Data.CategoriesManager.GetCategoryDescription(type, CategoryDescription.Fields.All, AttributeDescription.Fields.All, false)
                .Attributes.Single(a => a.Name == "Quantity").Tag;
            return type;
        }

        [Fact]
        public void FillingTheDocumentsWordFileWritesItsNumberInWords()
        {
            // A document type as the administrator designs it: documents with files and a quantity; the type keeps its report templates.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            string typeName = "Delivery " + suffix;
            DS.TPropertyTag quantity;
            DS.OID type = DocumentType(typeName, out quantity);

            // Its Word template "delivery.docx": the Word file and its settings (the field "Quantity" is the document's quantity in words).
            DS.OID template = Data.CreateObject(type, ObjectWithReports.Attributes.Templates.Tag,
                ObjectPropertyBuilder.Create(ReportWinWord.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Delivery note", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("delivery.docx", ReportWinWord.Attributes.TemplateFileName.Tag));
            var settings = new TemplateFieldSettings();
            settings.AddField(new[] { "Quantity" }, new[] { typeName }, "Quantity", true, null, false, null, false);
            Attach(template, "delivery.docx", WordFile());
            // Saved as the template designer saves it (WordTemplateManager.Save).
            string settingsFile = Path.Combine(Path.GetTempPath(), "delivery-" + suffix + ".xml");
            settings.SerializeToFile(settingsFile);
            Attach(template, "delivery.xml", File.ReadAllBytes(settingsFile));
            File.Delete(settingsFile);

            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(typeName, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(21, quantity));
            DS.OID file = Attach(document, "delivery.docx", WordFile());

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // The user opens the window's files page, selects the Word file and picks "Fill template" from its context menu (the
                // plug-in's command among the files page's additional actions).
                IAttachmentInplaceForm files = _Client.OnUi(() =>
                {
                    var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                        .First(v => v.InplaceForm is IAttachmentInplaceForm);
                    Control page = view.InplaceForm.Control;
                    while (!(page is TabPage)) page = page.Parent;
                    ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                    return (IAttachmentInplaceForm)view.InplaceForm;
                });
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => files.AttachmentContainerView.ObjectContainerView.ObjectContainer != null
                    && files.AttachmentContainerView.ObjectContainerView.ObjectContainer.Count == 1));
                _Client.OnUi(() => files.AttachmentContainerView.ObjectContainerView.Selection.SetSelection(new[] { file }));
                // (The messages earlier jobs left are set aside: Word's stand-in, released as a COM object, has each card show why not.)
                _Client.TakeShownMessages();
                var filled = _Client.BeginOnUi(() => files.AdditionalActions.Single(a => a.Name == FillTemplate).Do());
                string[] messages = null;
                PluginClient.WaitUntil(60, () => filled() != null || (messages = _Client.TakeShownMessages()).Length > 0);
                Assert.Null(filled());
                // The plug-in's closing message: done.
                Assert.Contains("The files are filled from their templates.", string.Join("\n", messages));

                string text = DocumentText(Body(file));
                Assert.Contains("двадцать одно", text);
                Assert.DoesNotContain("[Quantity]", text);
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        [Fact]
        public void FillingTwoFilesGoesOnAfterTheOneTheClientFills()
        {
            // A type's template "Bill.docx" filled by the client's engine (its field bound to the quantity), and a document with its
            // Word file and a note that no template matches.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            string typeName = "Bill " + suffix;
            DS.TPropertyTag quantity;
            DS.OID type = DocumentType(typeName, out quantity);
            DS.OID template = Data.CreateObject(type, ObjectWithReports.Attributes.Templates.Tag,
                ObjectPropertyBuilder.Create(ReportWinWord.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Bill", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("Bill.docx", ReportWinWord.Attributes.TemplateFileName.Tag),
                ObjectPropertyBuilder.Create("Bill.xml", ReportWinWord.Attributes.TemplateSettingsFileName.Tag),
                ObjectPropertyBuilder.Create(true, ReportWinWord.Attributes.UseClientEngine.Tag));
            byte[] wordFile = WordFile(FormFieldRuns("JalmeZo_Field1"));
            Attach(template, "Bill.docx", wordFile);
            var settings = new TemplateFieldSettings();
            settings.AddField(new[] { "Quantity" }, new[] { typeName }, "JalmeZo_Field1", false, null, false, null, false);
            string settingsFile = Path.Combine(Path.GetTempPath(), "bill-" + suffix + ".xml");
            settings.SerializeToFile(settingsFile);
            Attach(template, "Bill.xml", File.ReadAllBytes(settingsFile));
            File.Delete(settingsFile);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(typeName, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(21, quantity));
            DS.OID file = Attach(document, "Bill.docx", wordFile), note = Attach(document, "note.txt", Encoding.UTF8.GetBytes("A note."));

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // The user selects both files on the files page and picks "Fill template": the closing message names the note.
                IAttachmentInplaceForm files = _Client.OnUi(() =>
                {
                    var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                        .First(v => v.InplaceForm is IAttachmentInplaceForm);
                    Control page = view.InplaceForm.Control;
                    while (!(page is TabPage)) page = page.Parent;
                    ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                    return (IAttachmentInplaceForm)view.InplaceForm;
                });
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => files.AttachmentContainerView.ObjectContainerView.ObjectContainer != null
                    && files.AttachmentContainerView.ObjectContainerView.ObjectContainer.Count == 2));
                _Client.OnUi(() => files.AttachmentContainerView.ObjectContainerView.Selection.SetSelection(new[] { file, note }));
                _Client.TakeShownMessages();
                var filled = _Client.BeginOnUi(() => files.AdditionalActions.Single(a => a.Name == FillTemplate).Do());
                string messages = "";
                PluginClient.WaitUntil(60, () => filled() != null || (messages += string.Join("\n", _Client.TakeShownMessages())).Contains("no template"), () => messages);
                Assert.Null(filled());
                Assert.Contains("These files have no template: note.txt", messages);
                Assert.Contains("<w:t>21</w:t>", DocumentText(Body(file)));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }
    }
}
