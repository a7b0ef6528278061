using System;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.DepartmentManagement.Plugin.Tests
{
    public class PluginTests
    {
        [Fact]
        public void EdmsDepartmentsOfferTheRegistryOfficePage()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            var names = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.Business logic.Department.EDMS" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("{20BB29FB-AF35-44af-AED1-A1673C20FA8E}", names);
        }
    }
}
