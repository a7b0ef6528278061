using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Xunit;

namespace Dravodor.JalmeZo.ArchiveServers.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ClientSettingsOfferTheArchiveServersPage()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            Assert.Contains("Dravodor.JalmeZo.ArchiveServers.Plugin.GlobalSettings.DocumentArchiveSettingsControlInfo", PluginManagment.GlobalSettingsInfos.Select(info => info.UniqueName));
        }
    }
}
