using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.History.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void DocumentsWithHistoryOfferTheHistoryPage()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.History.Document" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("{3696BCD5-E6BC-4f20-BCB0-1981758D6F66}", names);
        }
    }
}
