using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.Clipboard.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Clipboard.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void ObjectsGetTheClipboardCommands()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(ClipboardCommandExtensionStub).Assembly);

            var infos = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null);

            Assert.Contains(infos, i => i is ClipboardCommandExtensionStub);
        }
    }
}
