using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.BackForward.Plugin.Tests
{
    public class PluginTests : IClassFixture<ServerProcess>
    {
        [Fact]
        public void ObjectsOfferTheBackForwardCommands()
        {
            var names = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("{9245931E-3D0A-4DF2-AD38-E325B0995B90}", names);
        }

        [Fact]
        public void BackAndForwardReturnTheBrowserToTheFoldersVisited()
        {
            var session = LoggedInClient.Login();
            DS.OID folder = LoggedInClient.NewFolder(session, ObjectsSchema.Objects.RootObjectOID, "Visited first " + Guid.NewGuid().ToString("N"));
            DS.OID child = LoggedInClient.NewFolder(session, folder, "Visited next");

            var browser = LoggedInClient.Run(() => LoggedInClient.Browse(session, folder));
            try
            {
                LoggedInClient.Run(() => { LoggedInClient.Select(browser, child); return 0; });
                Assert.True(OID.Equals(child, LoggedInClient.Selected(browser)));

                LoggedInClient.Run(() => { LoggedInClient.Perform(browser, "ActionBack.Name"); return 0; });
                Assert.True(OID.Equals(folder, LoggedInClient.Selected(browser)));

                LoggedInClient.Run(() => { LoggedInClient.Perform(browser, "ActionForward.Name"); return 0; });
                Assert.True(OID.Equals(child, LoggedInClient.Selected(browser)));
            }
            finally
            {
                browser.Close();
            }
        }
    }
}
