using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Scanning.Plugin.Tests
{
    // The scanning commands, loaded by the client from its Plugins folder, in the window of a document the test made on the
    // server. There is no scanner here (the WIA and Acrobat libraries are absent, stubs/Interop.WIA, stubs/Interop.AcrobatLib):
    // the commands take the scanning library's error paths.
    public class ScanningJobTests : IClassFixture<PluginClient>
    {
        static readonly DS.OID DocumentCategoryOID = OID.FromString("00000004D1E030D9CE6A4771B2B0546D78686020");
        static readonly DS.TPropertyTag AttachedFiles = PropertyTag.FromUInt32(0x0E131F00);

        readonly PluginClient _Client;

        public ScanningJobTests(PluginClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.Scanning.Plugin");
            _Client.DeployCategories(typeof(ScanningJobTests).Assembly, "BusinessLogicCategories.xml");
        }

        [Fact]
        public void WithoutAScannerTheScanCommandsAttachNothingAndScanToPdfSaysItsApplicationIsMissing()
        {
            var data = _Client.Session.Session.ObjectDataManager;
            DS.OID document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(DocumentCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Scanned document " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName));

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            try
            {
                _Client.WaitForWindow(window);
                // The document's card (its tab), where the window offers the commands for the document itself.
                _Client.OnUi(() => PluginClient.ShowPage(window, "DocumentCardInplaceForm"));
                _Client.TakeShownMessages();

                // Scan (pages as images): the WIA dialog cannot be made; the library gives back no pages.
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "ActionScanInJPG").PerformClick());
                Assert.Empty(_Client.TakeShownMessages());

                // Scan to PDF: the PDF application cannot be started; the library says so and gives back nothing.
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "ActionScanInPDF").PerformClick());
                Assert.Contains(_Client.TakeShownMessages(), message => message.Contains("Acrobat Reader Professional is not installed"));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }

            Assert.Empty(data.GetChildren(document, AttachedFiles) ?? new DS.OID[0]);
        }
    }
}
