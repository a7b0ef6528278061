using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Versioning.Plugin.VersionJournal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Versioning.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void DocumentsWithVersionsOfferTheVersionJournal()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(VersionJournalContainerFormInfo).Assembly);

            var names = PluginManagment.GetFormInfo(FormContext.InplaceContainer,
                new[] { "JalmeZo.Business logic.Document with version" }, null).Select(i => i.UniqueName);

            Assert.Contains(VersionJournalContainerForm.UniqueName, names);
        }
    }
}
