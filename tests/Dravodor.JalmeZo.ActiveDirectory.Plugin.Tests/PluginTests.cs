using System;
using System.Linq;
using Dravodor.JalmeZo.ActiveDirectory.Plugin.CommandExtension;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void WithoutTheDirectoryModuleTheImportCommandSaysTheServerCannotSynchronize()
        {
            using (var client = new PluginClient())
            {
                // As PluginManagment does for each plug-in dll it loads.
                PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
                PluginManagment.LoadExtensionsFromAssembly(typeof(UsersImportToJalmeZoCommandExtensionInfo).Assembly);
                DS.OID folder = client.Session.Session.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                    ObjectPropertyBuilder.Create("Staff " + Guid.NewGuid().ToString("N").Substring(0, 8), ObjectsSchema.PropertyTags.DisplayName));
                BrowserForm browser = client.OnUi(() =>
                {
                    var form = (BrowserForm)client.Session.ViewSite.CreateBrowserForm();
                    var root = client.Session.OpenObject(folder);
                    root.SetRoot();
                    form.ObjectsTree.AppendRootObject(root, null);
                    form.Show();
                    Application.DoEvents();
                    form.ObjectsTree.SelectItems(new SelectedItem(root));
                    Application.DoEvents();
                    return form;
                });
                try
                {
                    // Tools > Import of users from Active Directory: the server runs no directory integration module, so the
                    // command shows its own error instead of the import form.
                    var started = client.BeginOnUi(() =>
                    {
                        var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
                        var item = tools.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Name == UsersImportToJalmeZoCommandExtension.ActionUsersImportToJalmeZoName);
                        Assert.True(item != null && item.Enabled, "Tools: " + string.Join(", ", tools.DropDownItems.Cast<ToolStripItem>().Select(i => i.Name)));
                        item.PerformClick();
                    });
                    string[] shown = new string[0];
                    PluginClient.WaitUntil(60, () => started() != null || (shown = client.TakeShownErrors()).Length > 0);
                    Assert.Null(started());
                    Assert.StartsWith("Данный сервер не позволяет выполнить синхронизацию с Active Directory", Assert.Single(shown));
                    Assert.DoesNotContain(client.OpenForms(), f => f.GetType().Name == "ImportUsersToJalmeZoForm");
                }
                finally
                {
                    client.OnUi(() => browser.Close());
                }
            }
        }

        [Fact]
        public void AccountOptionsAreListedInFixedOrder()
        {
            var text = new AccountOptionsDescriptor(AccountOptions.Disabled | AccountOptions.ChangePasswordOnNextLogon).ToString();
            Assert.Equal("При следующем входе в систему пользователь должен сменить пароль; Учетная запись отключена;", text);
        }

        [Fact]
        public void NoAccountOptionsGiveEmptyText()
        {
            Assert.Equal(string.Empty, new AccountOptionsDescriptor(AccountOptions.None).ToString());
        }
    }
}
