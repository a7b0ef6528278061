using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Xunit;

namespace Dravodor.JalmeZo.BackForward.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ObjectsOfferTheBackForwardCommands()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("{9245931E-3D0A-4DF2-AD38-E325B0995B90}", names);
        }
    }
}
