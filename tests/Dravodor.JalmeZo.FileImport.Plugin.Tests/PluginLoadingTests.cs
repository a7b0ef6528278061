using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.FileImport.Plugin.Tests
{
    public class PluginLoadingTests
    {
        static PluginLoadingTests()
        {
            // The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests.
            PluginManagment.PluginsPath = System.AppDomain.CurrentDomain.BaseDirectory;
        }

        [Fact]
        public void EveryObjectOffersTheImportExportFormAndTheImportCommand()
        {
            string[] forms = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.System.Object" }, null)
                .Select(info => info.UniqueName).ToArray();
            Assert.Contains("Dravodor.JalmeZo.FileImport.Plugin.PhantomInplaceForm", forms);

            string[] commands = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null)
                .Select(info => info.UniqueName).ToArray();
            Assert.Contains("ImportFileCommandExtensionInfo_00000004D93A9D0DDF094C3DBE46A76DCC1B83C5", commands);
        }

        [Fact]
        public void TheFormIsNotOfferedAsAContainer()
        {
            Assert.DoesNotContain(PluginManagment.GetFormInfo(FormContext.InplaceContainer, new[] { "JalmeZo.System.Object" }, null),
                info => info.UniqueName == "Dravodor.JalmeZo.FileImport.Plugin.PhantomInplaceForm");
        }
    }
}
