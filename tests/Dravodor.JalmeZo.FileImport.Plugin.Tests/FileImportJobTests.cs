using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using MessagesFolder = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.FileImport.Plugin.Tests
{
    // The file import (021), loaded by the client from its Plugins folder, run from the Tools menu of a client logged in to a server
    // with the business-logic module's schema: its wizard makes the files of a disk folder into documents of the folder chosen on the server.
    public class FileImportJobTests : IClassFixture<PluginClient>, IDisposable
    {
        static readonly DS.OID MessagesFolderCategoryOID = OID.FromString("00000004F95D3682FBC2F40AA95F73AC97A35190");

        readonly PluginClient _Client;
        readonly string _Folder = Path.Combine(Path.GetTempPath(), "fileimport-" + Guid.NewGuid().ToString("N"));

        public FileImportJobTests(PluginClient client)
        {
            _Client = client;
            DeployModuleCategories(_Client, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.DocumentsLibrary.xml");
            PluginClient.LoadPlugin("Dravodor.JalmeZo.FileImport.Plugin");
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        string Body(DS.OID file)
        {
            using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read))
                return Encoding.UTF8.GetString(stream.ReadData((int)stream.Size));
        }

        // The business-logic module's (134) own category schema, imported through the server's category deployer as the module's
        // deployer imports it when the module registers; taken from the module's build.
        static void DeployModuleCategories(PluginClient client, string resource)
        {
            string module = Path.GetFullPath(Path.Combine(PluginClient.TestFolder, "..", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.exe"));
            client.DeployCategories(Assembly.LoadFile(module), resource);
        }

        /// <summary>The item of the browser's Tools menu (Mono's ToolStripItemCollection.Find does not look into drop-downs).</summary>
        static ToolStripItem MenuItem(BrowserForm browser, string name)
        {
            var menu = (ToolStripMenuItem)browser.MainMenuStrip.Items.Find("MenuItemTools", false)[0];
            return menu.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(item => item.Name == name);
        }

        [Fact]
        public void TheWizardMakesTheFolderFilesIntoDocumentsOfTheChosenFolder()
        {
            File.WriteAllText(Path.Combine(_Folder, "contract.txt"), "the contract");
            File.WriteAllText(Path.Combine(_Folder, "invoice.txt"), "the invoice");
            Directory.CreateDirectory(Path.Combine(_Folder, "2026"));
            File.WriteAllText(Path.Combine(_Folder, "2026", "act.txt"), "the act");
            DS.OID folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(MessagesFolderCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Scans " + Guid.NewGuid().ToString("N").Substring(0, 8), ObjectsSchema.PropertyTags.DisplayName));

            BrowserForm browser = _Client.OnUi(() =>
            {
                var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
                var root = _Client.Session.OpenObject(folder);
                root.SetRoot();
                form.ObjectsTree.AppendRootObject(root, null);
                form.Show();
                Application.DoEvents();
                form.ObjectsTree.SelectItems(new Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectedItem(root));
                Application.DoEvents();
                return form;
            });
            try
            {
                // Tools > Import files opens the wizard (modal).
                // The browser installs the plug-ins' commands once its tree reports the selection (on its selection timer).
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => MenuItem(browser, "ImportFilesToFolder") != null));
                var started = _Client.BeginOnUi(() => MenuItem(browser, "ImportFilesToFolder").PerformClick());
                var wizard = (Dravodor.FUIS.Wizard.Master)_Client.WaitForForm(f => f.GetType().Name == "ImportWizard" && f.Visible, 60, started);
                _Client.OnUi(() => wizard.MoveNext());
                // The folder page: the disk folder, and the server folder the user picks.
                _Client.OnUi(() =>
                {
                    Assert.Equal("SelectFolderPage", wizard.CurrentPage.GetType().Name);
                    PluginClient.Find<TextBox>(wizard, "_TextBoxFolderOnDisk").Text = _Folder;
                    PluginClient.Find<ObjectReferenceValueEditorControl>(wizard, "_DestFolderControl").Value = folder;
                    wizard.MoveNext();
                    Assert.Equal("ImportOptionsPage", wizard.CurrentPage.GetType().Name);
                    wizard.MoveNext();
                    Assert.Equal("ConfirmationActors", wizard.CurrentPage.GetType().Name);
                    wizard.MoveNext();
                });
                PluginClient.WaitUntil(120, () => _Client.OnUi(() => wizard.CurrentPage.GetType().Name != "ProgressPage"),
                    () => _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
                // The import ends on the finish page (a failed one on the wizard's error page, which tells why).
                Assert.True(_Client.OnUi(() => wizard.CurrentPage.GetType().Name == "FinishPage"), _Client.OnUi(() => PluginClient.Dump(wizard.CurrentPage)
                    + string.Join("\n", wizard.CurrentPage.Controls.OfType<Dravodor.FUIS.ErrorUI.ExceptionControl>().Select(shown => shown.Exception.ToString()))));
                // The command leaves the closed wizard to the finalizer; it is disposed here while the display is open.
                _Client.OnUi(() => { wizard.Close(); wizard.Dispose(); });
                Assert.Null(started());
            }
            finally
            {
                _Client.OnUi(() => browser.Close());
            }

            // Each file is now a document of the folder, holding the file as its attachment; the disk's subfolder (imported from
            // subfolders, as the options page offers by default) is a folder of the same kind beside them, holding its own file.
            Assert.Equal(new[] { "contract.txt: the contract", "invoice.txt: the invoice" }, Files(folder));
            DS.OID year = Assert.Single(Data.GetChildren(new[] { folder }, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet)));
            Assert.Equal("2026", Data.GetProperties(year, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value.GetstrVal());
            Assert.True(OID.Equals(MessagesFolderCategoryOID, Data.CategoriesManager.GetObjectCategory(year)));
            Assert.Equal(new[] { "act.txt: the act" }, Files(year));
        }

        /// <summary>The documents of a folder, each as its one attached file's name and body.</summary>
        string[] Files(DS.OID folder)
        {
            DS.OID[] documents = Data.GetChildren(new[] { folder }, new[] { MessagesFolder.PR_CONTAINER_CONTENTS }, default(DS.TableRestriction), default(DS.SortOrderSet));
            return documents.Select(document =>
            {
                DS.OID file = Assert.Single(Data.GetChildren(new[] { document }, new[] { Message.PR_MESSAGE_ATTACHMENTS }, default(DS.TableRestriction), default(DS.SortOrderSet)));
                string name = Data.GetProperties(file, new[] { Attachment.PR_ATTACH_LONG_FILENAME })[0].Value.GetstrVal();
                return name + ": " + Body(file);
            }).OrderBy(f => f).ToArray();
        }
    }
}
