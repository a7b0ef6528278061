using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ServerManagement.Plugin.LockUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void LockUIPolicySettingsOfferTheLockSettingsForm()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(LockUIServerSettingsFormInfo).Assembly);

            var names = PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "JalmeZo.System.Settings.Lock UI policy" }, null).Select(i => i.UniqueName);

            Assert.Contains(LockUIServerSettingsForm.UniqueName, names);
        }
    }
}
