using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Xunit;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ObjectsOfferTheValidatorAndFieldConversionWizards()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var infos = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null);
            Assert.Contains(infos, info => info.UniqueName == "{BFFF708D-2DD9-4dcb-9714-C0C7CA49BD06}");
            Assert.Contains(infos, info => info.UniqueName == "{0F0320DF-9B82-43C0-8BFE-F9869D736D36}");
        }
    }
}
