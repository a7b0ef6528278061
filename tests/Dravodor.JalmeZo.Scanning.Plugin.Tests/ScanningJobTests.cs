using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Scanning.Plugin.Tests
{
    // The scanning commands, loaded by the client from its Plugins folder, in the window of a document the test made on the
    // server: an EDMS projecting document (096's "JalmeZo.EDMS.Document.Projecting and publishing", an object with attached files),
    // deployed by the EDMS module (034) as it starts in the server's embedded loader, beside the business-logic module (134).
    // There is no scanner here (the WIA and Acrobat libraries are absent, stubs/Interop.WIA, stubs/Interop.AcrobatLib):
    // the commands take the scanning library's error paths.
    public class ScanningJobTests : IClassFixture<BusinessLogicClient>
    {
        static readonly DS.OID DocumentCategoryOID = OID.FromString("0000000450D3222AE9714154B1005DE843EB39C0");
        static readonly DS.TPropertyTag AttachedFiles = PropertyTag.FromUInt32(0x0E131F00);

        readonly BusinessLogicClient _Client;

        public ScanningJobTests(BusinessLogicClient client)
        {
            _Client = client;
            var modules = _Client.Session.Session.ExternalModulesManager;
            if (!modules.GetExternalModules().Any(m => m.UniqueName == "EDMS"))
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OID.Unspecified, UniqueName = "EDMS", DisplayName = "EDMS", UserAccount = OID.Unspecified,
                    URL = _Client.PackageUrl("Dravodor.JalmeZo.ExternalModules.EDMS.Components"), StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            ExternalModuleInformation edms = modules.GetExternalModules().First(m => m.UniqueName == "EDMS");
            if (edms.Status != ExternalModuleInformation.StatusEnum.Started)
                modules.StartExternalModule(edms.ObjectID);
            PluginClient.LoadPlugin("Dravodor.JalmeZo.Scanning.Plugin");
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
