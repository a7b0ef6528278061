using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.AttachmentsSaverTrigger.Plugin.Tests
{
    // The attachments saver trigger's properties page, loaded by the client from its Plugins folder, run in a client logged in
    // to the server on the trigger object the test made there.
    public class AttachmentsSaverJobTests : IClassFixture<PluginClient>
    {
        // The plug-in's AttachmentsTrigger schema (181 AttachmentsSaverTriggerForm.cs).
        static readonly DS.OID TriggerOID = OID.FromString("000000007972E3710B464187B466C5386C8D3EA8");
        static readonly DS.OID TriggerCategoryOID = OID.FromString("0000000422AF3F2B0F0842318F76AD7FCF08BC2E");
        static readonly DS.TPropertyTag PathToSaveAttachments = PropertyTag.FromUInt32(0x4200001E);
        // The server's triggers dictionary (003 AsyncTrigger/Schema/TriggersDictionary.cs).
        static readonly DS.OID TriggersDictionaryOID = OID.FromString("000000008CB736B7E7E94372EE346E62C3239575");

        readonly PluginClient _Client;

        public AttachmentsSaverJobTests(PluginClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.AttachmentsSaverTrigger.Plugin");
            _Client.DeployCategories(typeof(AttachmentsSaverJobTests).Assembly, "AttachmentsSaverCategories.xml");
            var data = _Client.Session.Session.ObjectDataManager;
            if (!data.GetExistance(TriggerOID))
                data.CreateObjectWithOID(TriggersDictionaryOID, ObjectsSchema.PropertyTags.ObjectHierarchy, TriggerOID,
                    ObjectPropertyBuilder.Create(TriggerCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create("Attachments saver", ObjectsSchema.PropertyTags.DisplayName));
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
