using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void ObjectsGetTheImportExportCommand()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(CommandsExtensionInfo).Assembly);

            var infos = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null);

            Assert.Contains(infos, i => i is CommandsExtensionInfo);
        }
    }
}
