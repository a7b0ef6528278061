using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.SuspiciousFiles.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void ObjectsWithAttachedFilesGetTheSuspiciousFilesChecker()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.System.Messaging.Object with attached file" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("SuspiciousFilesChecker.PhantomForm", names);
        }
    }
}
