using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.WebXsp.Plugin.Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.WebXsp.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void WebXspSettingsOfferTheSettingsForm()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(SettingsFormInfo).Assembly);

            var names = PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "JalmeZo.WebXsp.Settings" }, null).Select(i => i.UniqueName);

            Assert.Contains(SettingsForm.UniqueName, names);
        }
    }
}
