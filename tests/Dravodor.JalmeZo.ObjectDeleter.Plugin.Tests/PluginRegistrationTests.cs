using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectDeleter.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void ObjectsGetTheDeleterCommand()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(ObjectDeleterInfo).Assembly);

            var infos = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null);

            Assert.Contains(infos, i => i is ObjectDeleterInfo);
        }
    }
}
