using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ApprovalPointsOfferTheAuthorAndExecutorCards()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            // The form names are strings: touching a plug-in type first would load the assembly,
            // and PluginManagment skips an assembly that is already loaded.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.EDMS.Approval.Approval" }, null)
                .Select(info => info.UniqueName).ToArray();
            Assert.Contains("ApprovalAutorForm_00000001F79BBAF881EA4AA3B00736883C037C9A", names);
            Assert.Contains("ApprovalExecutorForm_000000010CA7CAF77CE44207820BD70FBB1C2F70", names);
        }
    }
}
