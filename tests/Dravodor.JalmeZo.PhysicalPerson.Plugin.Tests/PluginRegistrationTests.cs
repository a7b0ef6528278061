using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void SubsystemFolderOffersTheSettingsFormOnceThePluginIsLoaded()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(PhysicalPersonSettingsInfo).Assembly);

            var names = PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "JalmeZo.Business logic.Physical person subsystem.Folder" }, null).Select(i => i.UniqueName);

            Assert.Contains("{AFAD24CD-82BC-4c3e-B390-B4B9796AA51D}", names);
        }
    }
}
