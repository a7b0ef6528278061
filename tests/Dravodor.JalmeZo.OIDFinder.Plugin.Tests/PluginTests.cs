using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Xunit;

namespace Dravodor.JalmeZo.OIDFinder.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ObjectsOfferTheOidFinderCommands()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("{9FC1B73C-3EDF-4ee3-B62E-3D436ED4A076}", names);
        }
    }
}
