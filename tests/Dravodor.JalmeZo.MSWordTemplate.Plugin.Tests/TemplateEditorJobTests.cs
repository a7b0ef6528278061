using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.Reporting.Templates;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Word = Microsoft.Office.Interop.Word;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin.Tests
{
    // The Word template card (081's MSWordTemplateInplaceForm) as a user works with it, through Word's stand-in: a Word file imported into
    // a new template, a field inserted from the attribute tree through the toolbar the card adds to Word, and a document built from the
    // template by the client's engine (the card in its report mode: its WordTemplateManager's settings, Word filling the form field).
    public partial class FillTemplateJobTests
    {
        const string ImportTemplate = "_ActionImportTemplate";
        const string EditTemplate = "_ActionEditTemplate";
        const string SaveObject = "ActionSaveObject";

        /// <summary>The runs of a text form field of the name, as Word writes it (its result blank).</summary>
        static string FormFieldRuns(string name)
        {
            return "<w:r><w:fldChar w:fldCharType=\"begin\"><w:ffData><w:name w:val=\"" + name + "\"/><w:textInput/></w:ffData></w:fldChar></w:r>" +
                "<w:r><w:instrText xml:space=\"preserve\"> FORMTEXT </w:instrText></w:r><w:r><w:fldChar w:fldCharType=\"separate\"/></w:r>" +
                "<w:r><w:t>\u2002\u2002\u2002\u2002\u2002</w:t></w:r><w:r><w:fldChar w:fldCharType=\"end\"/></w:r>";
        }

        /// <summary>The template card of the template's window.</summary>
        static IInplaceForm Card(IWindowForm window)
        {
            return ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                .Select(v => v.InplaceForm).First(f => f.GetType().Name == "MSWordTemplateInplaceForm");
        }

        /// <summary>Runs a command of the template card (its File menu's item) as the user clicks it, with the card's page in front.</summary>
        static void Perform(IWindowForm window, string actionName)
        {
            Control page = Card(window).Control;
            while (page != null && !(page is TabPage)) page = page.Parent;
            if (page != null) ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionManagerHost)Card(window)).ActionManager.FindFUISAction(actionName).Do();
        }

        /// <summary>The Word the template card started (the user sees it on the screen; its session is the card's own).</summary>
        Word._Application Word(IWindowForm window)
        {
            return _Client.OnUi(() =>
            {
                IInplaceForm card = Card(window);
                var session = (WinWordSession)card.GetType().GetField("_WordSession", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(card);
                return session == null ? null : session.WordApp;
            });
        }

        /// <summary>The attachment of the object with the file name.</summary>
        DS.OID AttachedFile(DS.OID owner, string fileName)
        {
            return Data.GetChildren(new[] { owner }, new[] { Message.PR_MESSAGE_ATTACHMENTS }, default(DS.TableRestriction), default(DS.SortOrderSet))
                .Single(file => Data.GetProperties(file, new[] { Attachment.PR_ATTACH_FILENAME })[0].Value.GetstrVal() == fileName);
        }

        string Text(DS.OID objectId, DS.TPropertyTag tag)
        {
            return Data.GetProperties(objectId, new[] { tag })[0].Value.GetstrVal();
        }

        static IEnumerable<Control> Controls(Control parent)
        {
            yield return parent;
            foreach (Control child in parent.Controls)
                foreach (Control control in Controls(child))
                    yield return control;
        }

        /// <summary>Closes the template's window; its card asks whether to save while Word holds the template, and the window is then
        /// disposed (as the client disposes its windows).</summary>
        void CloseTemplateWindow(IWindowForm window)
        {
            _Client.OnUi(() => window.Form.Close());
            _Client.OnUi(() => { if (!window.Form.IsDisposed) window.Dispose(); });
        }

        [Fact]
        public void AWordFileImportedIntoANewTemplateIsItsAttachment()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.TPropertyTag quantity;
            DS.OID type = DocumentType("Order " + suffix, out quantity);
            string folder = Path.Combine(Path.GetTempPath(), "import-" + suffix);
            Directory.CreateDirectory(folder);
            string source = Path.Combine(folder, "Order form " + suffix + ".docx");
            File.WriteAllBytes(source, WordFile("<w:r><w:t>Order form</w:t></w:r>"));

            // The user adds a Word template to the type's templates: its card opens empty.
            IWindowForm window = _Client.OnUi(() =>
            {
                using (IObjectHolder holder = _Client.Session.OpenObject(type))
                {
                    IObjectHolder template;
                    IWindowForm created = _Client.Session.ViewSite.CreateFormManager().CreateNewForm(holder, holder.Category[ObjectWithReports.Attributes.Templates.Tag],
                        _Client.Session.CategoriesManager.GetCategories(new[] { ReportWinWord.Category.OID })[0], null, false, out template);
                    created.Show();
                    return created;
                }
            });
            _Client.WaitForWindow(window);
            try
            {
                // Import template: the user goes to the Word file's folder in the open dialog (it opens in the folder Mono's dialog
                // remembers, which may be gone) and picks the file there; Word opens the template's copy of it.
                var imported = _Client.BeginOnUi(() => Perform(window, ImportTemplate));
                Form dialog = _Client.WaitForForm(f => f.Visible && f.GetType().Name == "DialogForm", 30, imported);
                _Client.OnUi(() =>
                {
                    foreach (string typed in new[] { folder, source })
                    {
                        Controls(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = typed;
                        Controls(dialog).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Open").PerformClick();
                    }
                });
                Word._Application word = null;
                PluginClient.WaitUntil(30, () => imported() != null || (word = Word(window)) != null && _Client.OnUi(() => word.Documents.Count) == 1,
                    () => "message boxes shown: " + string.Join("; ", _Client.TakeShownMessages()));
                Assert.Null(imported());
                Assert.Equal("Order form " + suffix + ".docx", _Client.OnUi(() => Path.GetFileName(word.ActiveDocument.FullName)));

                _Client.PerformWhenEnabled(window, SaveObject);

                // The new template holds the file as its attachment, named as its template file.
                DS.OID saved = Data.GetChildren(new[] { type }, new[] { ObjectWithReports.Attributes.Templates.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet)).Single();
                Assert.Equal("Order form " + suffix, Text(saved, ObjectsSchema.PropertyTags.DisplayName));
                string fileName = Text(saved, ReportWinWord.Attributes.TemplateFileName.Tag);
                Assert.Equal("Order form " + suffix + ".docx", fileName);
                Assert.Contains("<w:t>Order form</w:t>", DocumentText(Body(AttachedFile(saved, fileName))));
            }
            finally
            {
                CloseTemplateWindow(window);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AFieldInsertedInWordFromTheAttributeTreeIsSavedInTheTemplatesFile()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.TPropertyTag quantity;
            DS.OID type = DocumentType("Order " + suffix, out quantity);
            DS.OID template = Data.CreateObject(type, ObjectWithReports.Attributes.Templates.Tag,
                ObjectPropertyBuilder.Create(ReportWinWord.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Order", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("Order.docx", ReportWinWord.Attributes.TemplateFileName.Tag));
            Attach(template, "Order.docx", WordFile(""));

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, template, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // Edit template opens the template's file in Word, with the card's toolbar; in Word the user types the field's label and
                // presses the toolbar's Insert field.
                _Client.OnUi(() => Perform(window, EditTemplate));
                Word._Application word = Word(window);
                _Client.OnUi(() => word.Selection.TypeText("Quantity: "));
                _Client.OnUi(() => word.CommandBars["JalmeZo template"].Controls["Insert field"].Execute());

                // The attribute tree of the type opens (on a thread of its own); the user chooses the quantity and presses Insert.
                AttributeTreeViewForm tree = _Client.WaitForForm<AttributeTreeViewForm>(60);
                tree.Invoke((MethodInvoker)(() =>
                {
                    TreeView attributes = Controls(tree).OfType<TreeView>().Single();
                    attributes.SelectedNode = attributes.Nodes.Cast<TreeNode>().Single(n => n.Text == "Quantity");
                    Controls(tree).OfType<Button>().Single(b => b.Name == "_Button_Insert").PerformClick();
                }));
                Assert.Empty(_Client.TakeShownErrors());
                Assert.Equal("JalmeZo_Field1", _Client.OnUi(() => word.ActiveDocument.FormFields.Cast<Word.FormField>().Single().Name));
                tree.Invoke((MethodInvoker)tree.Close);

                // The user saves the document in Word, then the card.
                _Client.OnUi(() => word.ActiveDocument.Save());
                _Client.PerformWhenEnabled(window, SaveObject);

                // The template's Word file holds the label and the text form field; its settings file binds the field to the quantity.
                string text = DocumentText(Body(AttachedFile(template, Text(template, ReportWinWord.Attributes.TemplateFileName.Tag))));
                Assert.Contains("Quantity: ", text);
                Assert.Contains("<w:name w:val=\"JalmeZo_Field1\"", text);
                Assert.Contains("FORMTEXT", text);
                string settingsFile = Path.Combine(Path.GetTempPath(), "order-" + suffix + ".xml");
                File.WriteAllBytes(settingsFile, Body(AttachedFile(template, Text(template, ReportWinWord.Attributes.TemplateSettingsFileName.Tag))));
                Dravodor.JalmeZo.Reporting.Templates.FieldInfo field = Assert.Single(TemplateFieldSettings.DeserializeFromFile(settingsFile).Fields);
                File.Delete(settingsFile);
                Assert.Equal(new[] { "JalmeZo_Field1" }, field.TemplateFieldNames);
                Assert.Equal(new[] { "Quantity" }, field.AttributeUniqueNames);
            }
            finally
            {
                CloseTemplateWindow(window);
            }
        }

        [Fact]
        public void ADocumentsWordFileFilledFromTheTemplateByTheClientHoldsItsValueInTheField()
        {
            // The type's template "Order", filled by the client's engine: its Word file with a text form field, and its settings (as the
            // card saves them) binding the field to the quantity.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            string typeName = "Order " + suffix;
            DS.TPropertyTag quantity;
            DS.OID type = DocumentType(typeName, out quantity);
            DS.OID template = Data.CreateObject(type, ObjectWithReports.Attributes.Templates.Tag,
                ObjectPropertyBuilder.Create(ReportWinWord.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Order", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("Order.docx", ReportWinWord.Attributes.TemplateFileName.Tag),
                ObjectPropertyBuilder.Create("Order.xml", ReportWinWord.Attributes.TemplateSettingsFileName.Tag),
                ObjectPropertyBuilder.Create(true, ReportWinWord.Attributes.UseClientEngine.Tag));
            byte[] wordFile = WordFile("<w:r><w:t xml:space=\"preserve\">Quantity: </w:t></w:r>" + FormFieldRuns("JalmeZo_Field1"));
            Attach(template, "Order.docx", wordFile);
            var settings = new TemplateFieldSettings();
            settings.AddField(new[] { "Quantity" }, new[] { typeName }, "JalmeZo_Field1", false, null, false, null, false);
            string settingsFile = Path.Combine(Path.GetTempPath(), "order-" + suffix + ".xml");
            settings.SerializeToFile(settingsFile);
            Attach(template, "Order.xml", File.ReadAllBytes(settingsFile));
            File.Delete(settingsFile);

            // A document of the type with its Word file made from the template.
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(typeName, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(21, quantity));
            DS.OID file = Attach(document, "Order.docx", wordFile);

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // On the document's files page the user selects the Word file and picks "Fill template": the template card, in its
                // report mode, has Word fill a copy of the file, which goes back into the file.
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
                var filled = _Client.BeginOnUi(() => files.AdditionalActions.Single(a => a.Name == FillTemplate).Do());
                PluginClient.WaitUntil(60, () => filled() != null || DocumentText(Body(file)).Contains("<w:t>21</w:t>"));
                Assert.Null(filled());
                Assert.Contains("FORMTEXT", DocumentText(Body(file)));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }
    }
}
