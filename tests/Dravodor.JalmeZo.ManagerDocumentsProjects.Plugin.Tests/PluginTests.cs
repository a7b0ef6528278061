using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Xunit;

namespace Dravodor.JalmeZo.ManagerDocumentsProjects.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ObjectsOfferTheDocumentProjectsCommand()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("Dravodor.JalmeZo.ManagerDocumentsProjects.Plugin.CommandExtension", names);
        }
    }
}
