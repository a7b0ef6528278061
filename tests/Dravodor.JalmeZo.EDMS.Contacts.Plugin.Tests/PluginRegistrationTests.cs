using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Contacts.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void CorrespondentCardOffersTheCorrespondentForm()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(CorrespondentFormInfo).Assembly);

            var names = PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "Dravodor.Document.Kontragent" }, null).Select(i => i.UniqueName);

            Assert.Contains(CorrespondentForm.UniqueName, names);
        }
    }
}
