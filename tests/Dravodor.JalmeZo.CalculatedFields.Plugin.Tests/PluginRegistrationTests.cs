using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.CalculatedFields.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.CalculatedFields.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void CalculatedFieldOffersItsSettingsForm()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(SettingsFormInfo).Assembly);

            var names = PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "JalmeZo.Calculated fields.Calculated field" }, null).Select(i => i.UniqueName);

            Assert.Contains(SettingsForm.UniqueName, names);
        }
    }
}
