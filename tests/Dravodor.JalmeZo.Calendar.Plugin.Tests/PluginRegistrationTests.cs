using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Calendar.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Calendar.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void CalendarOffersTheCalendarForm()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(CalendarInplaceFormInfo).Assembly);

            var names = PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "JalmeZo.Business logic.Calendar" }, null).Select(i => i.UniqueName);

            Assert.Contains(CalendarInplaceForm.UniqueName, names);
        }
    }
}
