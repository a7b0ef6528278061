using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.TicketAuthentication.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void TicketDictionaryShowsTheManagementFormAsItsContainer()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetFormInfo(FormContext.InplaceContainer, new[] { "JalmeZo.Ticket Authentication.Dictionary" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("TicketAuthentication.ManagementForm", names);
        }
    }
}
