using System.Linq;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Settings;
using Xunit;
using CoordinationForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Coordination.InplaceForm;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class RoutesFormsTests
    {
        static RoutesFormsTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(FormsSupport).Assembly
                .GetType("Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormInfoManager", true).TypeHandle);
        }

        [Fact]
        public void DocumentRoutesOfferTheRoutesGridWithItsStopActions()
        {
            CustomFormInfo info = PluginManagment.GetFormInfo(FormContext.InplaceContainer,
                    new[] { "JalmeZo.Business logic.Routes.Document" }, new[] { new[] { "Routes" } })
                .OfType<CustomFormInfo>().Single(i => i.UniqueName == RouteInplaceForm3.UniqName);
            Assert.Contains(info.CustomFormInfoActionInfos, action => action.Name == "ActionStopRoute");
            Assert.Contains(info.CustomFormInfoActionInfos, action => action.Name == "ActionStopAllRoutes");
        }

        [Fact]
        public void RoutesRootAndCoordinationPointGetTheirForms()
        {
            Assert.Contains(RoutesSettingsForm.UniqName, PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "JalmeZo.Business logic.Routes.RoutesRoot" }, null).Select(i => i.UniqueName));
            Assert.Contains(CoordinationForm.UniqName, PluginManagment.GetFormInfo(FormContext.Inplace,
                new[] { "JalmeZo.Business logic.Coordination.Coordinate point" }, null).Select(i => i.UniqueName));
        }
    }
}
