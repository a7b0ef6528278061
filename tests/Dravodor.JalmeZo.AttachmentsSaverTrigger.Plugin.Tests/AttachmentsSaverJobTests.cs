using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.AttachmentsSaverTrigger.Plugin.Tests
{
    // The attachments saver trigger's properties page, loaded by the client from its Plugins folder, run in a client logged in
    // to the server on the trigger object the business-logic module (134) deployed among the server's triggers as it started.
    public class AttachmentsSaverJobTests : IClassFixture<BusinessLogicClient>
    {
        // The plug-in's AttachmentsTrigger schema (181 AttachmentsSaverTriggerForm.cs).
        static readonly DS.OID TriggerOID = OID.FromString("000000007972E3710B464187B466C5386C8D3EA8");
        static readonly DS.TPropertyTag PathToSaveAttachments = PropertyTag.FromUInt32(0x4200001E);

        readonly PluginClient _Client;

        public AttachmentsSaverJobTests(BusinessLogicClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.AttachmentsSaverTrigger.Plugin");
        }

        [Fact]
        public void TheFolderChosenOnTheTriggersPageIsWhereTheTriggerSavesAttachments()
        {
            string folder = Path.Combine(Path.GetTempPath(), "attachments-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, TriggerOID, null, true));
            string shown;
            try
            {
                _Client.WaitForWindow(window);
                shown = _Client.OnUi(() =>
                {
                    // The plug-in's page (its tab), the path as the user types it into the page's field, then the window's Save command.
                    var page = PluginClient.ShowPage(window, "AttachmentsSaverTriggerForm");
                    var path = PluginClient.Find<TextBox>(page, "_TextBoxAttachmentsSaverPath");
                    string before = path.Text;
                    path.Text = folder;
                    return before;
                });
                _Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }

            Assert.NotEqual(folder, shown);
            var saved = _Client.Session.Session.ObjectDataManager.GetProperties(TriggerOID, new[] { PathToSaveAttachments })[0];
            Assert.Equal(folder, saved.Value.GetstrVal());
        }
    }
}
