using System;
using System.Linq;
using Dravodor.JalmeZo.ActiveDirectory.Plugin.CommandExtension;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Xunit;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ObjectsOfferTheUsersImportCommand()
        {
            // As PluginManagment does for each plug-in dll it loads.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            PluginManagment.LoadExtensionsFromAssembly(typeof(UsersImportToJalmeZoCommandExtensionInfo).Assembly);
            var names = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null).Select(info => info.UniqueName);
            Assert.Contains("UsersExportToJalmeZoCommandExtensionInfo_0000000042E75E8050204FE599575BCFFBADFF28", names);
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
