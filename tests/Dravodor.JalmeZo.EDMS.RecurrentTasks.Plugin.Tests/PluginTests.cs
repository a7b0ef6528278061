using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void RecurrentTasksLibraryOffersTheManagementForm()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.EDMS.Recurrent tasks.Library" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("RecurrentTasks.ManagementForm", names);
        }
    }
}
