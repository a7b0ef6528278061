using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.PluggableComponents.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ClientFindsThePluggableComponentsPageForServerLibraries()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.Business logic.Server libraries" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("Dravodor.JalmeZo.PluggableComponents.Plugin.PluggableComponentsForm", names);
        }
    }
}
