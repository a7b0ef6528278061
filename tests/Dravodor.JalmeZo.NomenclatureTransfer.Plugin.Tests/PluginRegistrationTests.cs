using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.NomenclatureTransfer.Plugin.CommandExtension;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void ObjectsGetTheNomenclatureTransferCommand()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(NomenclatureTransferWizardCommandExtensionInfo).Assembly);

            var infos = PluginManagment.GetCommandsExtensionInfo(new[] { "JalmeZo.System.Object" }, null);

            Assert.Contains(infos, i => i is NomenclatureTransferWizardCommandExtensionInfo);
        }
    }
}
