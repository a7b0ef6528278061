using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ChangeParentForObjects.Plugin.Tests
{
    public class PluginTests : IClassFixture<ServerProcess>
    {
        [Fact]
        public void TheCommandMakesTheFolderTheAccessParentOfItsChildren()
        {
            LoggedInClient.LoadPlugins();
            var session = LoggedInClient.Login();
            var data = session.ObjectDataManager;
            DS.OID folder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create("Folder " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName));
            DS.OID child = data.CreateObject(folder, ObjectsSchema.PropertyTags.ObjectHierarchy,
                Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create("Child", ObjectsSchema.PropertyTags.DisplayName));
            // The child takes its rights from the root instead of its folder.
            data.AccessControlManager.SetParent(child, ObjectsSchema.Objects.RootObjectOID);
            Assert.True(OID.Equals(ObjectsSchema.Objects.RootObjectOID, data.AccessControlManager.GetParent(child)));

            var browser = LoggedInClient.Run(() => LoggedInClient.Browse(session, folder));
            try
            {
                LoggedInClient.WhenShown("ChangeParentForObjectsForm", dialog =>
                {
                    LoggedInClient.Find<CheckBox>(dialog, "_AgreeCheckBox").Checked = true;
                    LoggedInClient.Find<Button>(dialog, "_SetButton").PerformClick();
                    dialog.Close();
                }, () => LoggedInClient.Perform(browser, "ActionChangeParentForObjects.Name"));
            }
            finally
            {
                browser.Close();
            }

            Assert.True(OID.Equals(folder, data.AccessControlManager.GetParent(child)));
        }
    }
}
