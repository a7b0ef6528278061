using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.OIDFinder.Plugin.Tests
{
    public class PluginTests : IClassFixture<ServerProcess>
    {
        [Fact]
        public void ObjectsOfferTheOidFinderCommands()
        {
            var names = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("{9FC1B73C-3EDF-4ee3-B62E-3D436ED4A076}", names);
        }

        [Fact]
        public void TheFinderFindsAnObjectByItsOidAndDeletesIt()
        {
            var session = LoggedInClient.Login();
            string name = "Found by OID " + Guid.NewGuid().ToString("N");
            DS.OID folder = LoggedInClient.NewFolder(session, ObjectsSchema.Objects.RootObjectOID, name);
            string shownName = null;

            var browser = LoggedInClient.Run(() => LoggedInClient.Browse(session, ObjectsSchema.Objects.RootObjectOID));
            try
            {
                // Edit > Find by OID: the OID typed in, Search, then Delete.
                LoggedInClient.WhenShown("OIDFinderForm", dialog =>
                {
                    LoggedInClient.All<ComboBox>(dialog).Single().Text = DS.OIDExtensions.ToStringRepresentation(folder);
                    ((Button)dialog.AcceptButton).PerformClick();
                    var fields = LoggedInClient.All<TextBox>(dialog).Single();
                    shownName = fields.Text;
                    var delete = LoggedInClient.All<FlowLayoutPanel>(dialog).Single().Controls.OfType<Button>().Last();
                    Assert.True(delete.Enabled);
                    delete.PerformClick();
                    dialog.Close();
                }, () => LoggedInClient.Perform(browser, "OIDFind"));
            }
            finally
            {
                browser.Close();
            }

            Assert.Equal(name, shownName);
            Assert.False(session.ObjectDataManager.GetExistance(folder));
        }
    }
}
