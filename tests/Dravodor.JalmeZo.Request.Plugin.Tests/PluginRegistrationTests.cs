using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Request.Plugin.DepartmentRoutes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Request.Plugin.Tests
{
    public class PluginRegistrationTests
    {
        [Fact]
        public void RoutesDepartmentsEntryOffersItsForm()
        {
            // The client registers a plug-in's exported infos from its assembly.
            PluginManagment.LoadExtensionsFromAssembly(typeof(RoutesDepartmentsFormInfo).Assembly);

            var names = PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "Dravodor.JalmeZo.Request.Routes departments" }, null).Select(i => i.UniqueName);

            Assert.Contains(RoutesDepartmentsFormInfo.UniqueName, names);
        }
    }
}
