using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.Clipboard.Plugin.Tests
{
    public class PluginTests : IClassFixture<ServerProcess>
    {
        const string UniqueName = "{F3FB5E5C-228C-4314-A5BE-511D3DD0DFE5}";

        static DS.OID[] Children(Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession session, DS.OID folder)
        {
            return session.ObjectDataManager.GetChildren(new[] { folder }, new[] { ObjectsSchema.PropertyTags.ObjectHierarchy },
                default(DS.TableRestriction), default(DS.SortOrderSet));
        }

        [Fact]
        public void ObjectsGetTheClipboardCommands()
        {
            var names = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null).Select(i => i.UniqueName);
            Assert.Contains(UniqueName, names);
        }

        [Fact]
        public void AFolderCutAndPastedIntoAnotherMovesThere()
        {
            var session = LoggedInClient.Login();
            DS.OID root = LoggedInClient.NewFolder(session, ObjectsSchema.Objects.RootObjectOID, "Clipboard " + Guid.NewGuid().ToString("N"));
            DS.OID moved = LoggedInClient.NewFolder(session, root, "Moved");
            DS.OID target = LoggedInClient.NewFolder(session, root, "Target");
            string pasteLink = LoggedInClient.Text(LoggedInClient.PlugIn(UniqueName), "Dravodor.JalmeZo.Clipboard.Plugin.Resources", "PasteLinkText");

            var browser = LoggedInClient.Run(() => LoggedInClient.Browse(session, root));
            try
            {
                // Cut on the folder, Paste > paste on the target.
                LoggedInClient.Run(() => { LoggedInClient.Select(browser, moved); LoggedInClient.Perform(browser, StandardActionNames.ActionEditCut); return 0; });
                LoggedInClient.Run(() => { LoggedInClient.Select(browser, target); LoggedInClient.Perform(browser, StandardActionNames.ActionEditPaste, pasteLink); return 0; });
            }
            finally
            {
                browser.Close();
            }

            Assert.Contains(moved, Children(session, target), OID.EqualityComparer.Instance);
            Assert.DoesNotContain(moved, Children(session, root), OID.EqualityComparer.Instance);
        }
    }
}
