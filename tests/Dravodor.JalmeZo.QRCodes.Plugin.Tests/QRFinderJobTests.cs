using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.QRCodes.Plugin.Tests
{
    // The QR codes plug-in (159, with its data library 125), loaded by the client from its Plugins folder, in a client logged in to a
    // server with the business-logic module's schema: a document's registration QR code, as the plug-in makes it, read by a scanner into the
    // plug-in's finder (Edit > Find by QR code), brings back that document, opened in its window.
    public class QRFinderJobTests : IClassFixture<PluginClient>
    {
        static readonly DS.OID MessagesFolderCategoryOID = OID.FromString("00000004F95D3682FBC2F40AA95F73AC97A35190");

        readonly PluginClient _Client;

        public QRFinderJobTests(PluginClient client)
        {
            _Client = client;
            DeployModuleCategories(_Client, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.xml");
            PluginClient.LoadPlugin("Dravodor.JalmeZo.QRCodes.Plugin");
        }

        static string ErrorOf(Form finder)
        {
            var errors = (ErrorProvider)finder.GetType().GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(finder);
            return errors.GetError(PluginClient.Find<TextBox>(finder, "_OIDTextBox"));
        }

        // The business-logic module's (134) own category schema, imported through the server's category deployer as the module's
        // deployer imports it when the module registers; taken from the module's build.
        static void DeployModuleCategories(PluginClient client, string resource)
        {
            string module = Path.GetFullPath(Path.Combine(PluginClient.TestFolder, "..", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.exe"));
            client.DeployCategories(Assembly.LoadFile(module), resource);
        }

        /// <summary>The item of the browser's Edit menu (Mono's ToolStripItemCollection.Find does not look into drop-downs).</summary>
        static ToolStripItem MenuItem(BrowserForm browser, string name)
        {
            var menu = (ToolStripMenuItem)browser.MainMenuStrip.Items.Find("MenuItemEdit", false)[0];
            return menu.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(item => item.Name == name);
        }

        /// <summary>The object an object window shows (its inplace forms' holder offers it as the window's selection).</summary>
        static IObjectHolder ShownObject(Form form)
        {
            var window = form as IDefaultWindowForm;
            var shown = window == null ? null : window.InplaceFormCollectionContainer as ISelectionContext;
            return shown == null || shown.Count == 0 ? null : shown[0].Object;
        }

        [Fact]
        public void TheScannedCodeOfADocumentOpensThatDocument()
        {
            string name = "Order " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var data = _Client.Session.Session.ObjectDataManager;
            DS.OID document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
            DS.OID folder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(MessagesFolderCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Mail " + name, ObjectsSchema.PropertyTags.DisplayName));
            // The code the plug-in stamps on the document (registration number, date, the document's identifier), as the scanner reads it.
            var image = new QRImageCreator().CreateImageWithRegistrationInformation(DataImageSize.Size3, 0, 0, document, "15/7", new DateTime(2026, 12, 13));
            string scanned;
            using (var bitmap = new Bitmap(new MemoryStream(image.Image)))
                scanned = new ZXing.BarcodeReader().Decode(bitmap).Text;

            BrowserForm browser = _Client.OnUi(() =>
            {
                var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
                var root = _Client.Session.OpenObject(ObjectsSchema.Objects.RootObjectOID);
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
                // The browser installs the plug-ins' commands once its tree reports the selection (on its selection timer).
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => MenuItem(browser, "ActionQRFinder") != null));
                var started = _Client.BeginOnUi(() => MenuItem(browser, "ActionQRFinder").PerformClick());
                Form finder = _Client.WaitForForm(f => f.GetType().Name == "FinderForm" && f.Visible, 60, started);
                // A code that names an object that is no document (a mail folder) is refused, and the finder stays open.
                _Client.OnUi(() => PluginClient.Find<TextBox>(finder, "_OIDTextBox").Text = OID.ToString(folder));
                PluginClient.WaitUntil(10, () => _Client.OnUi(() => ErrorOf(finder) != ""),
                    () => string.Join("\n", _Client.TakeShownMessages()) + string.Join(", ", _Client.OpenForms().Select(f => f.GetType().Name)));
                _Client.OnUi(() =>
                {
                    Assert.Equal("Выбранная карточка не является документом", ErrorOf(finder));
                    Assert.True(finder.Visible);
                });

                // The scanner types the document's code: the finder closes and the document's window opens.
                _Client.OnUi(() => PluginClient.Find<TextBox>(finder, "_OIDTextBox").Text = scanned);
                Form window = _Client.WaitForForm(f => f.Visible && ShownObject(f) != null && OID.Equals(ShownObject(f).Id, document), 60, started);
                _Client.OnUi(() =>
                {
                    Assert.False(finder.Visible);
                    Assert.True(OID.Equals(document, (DS.OID)finder.GetType().GetProperty("ObjectOID").GetValue(finder)));
                    window.Close();
                    // The command leaves the closed finder to the finalizer; it is disposed here while the display is open.
                    finder.Dispose();
                });
                Assert.Null(started());
            }
            finally
            {
                _Client.OnUi(() => browser.Close());
            }
        }
    }
}
