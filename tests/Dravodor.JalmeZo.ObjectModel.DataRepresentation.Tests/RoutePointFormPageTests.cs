using System;
using System.Reflection;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class RoutePointFormPageTests
    {
        [Fact]
        public void SaveThatSavesNothingIsNotReportedAsDone()
        {
            var page = (RoutePointFormPage)Activator.CreateInstance(typeof(RoutePointFormPage),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null, null }, null);
            using (page)
            using (var container = new InplaceFormCollectionContainerControl(ViewContext.InplaceForm))
            {
                // A container with no object loaded saves nothing (its Save returns Ignored).
                typeof(RoutePointFormPage).GetField("_InplaceForm", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(page, container);

                Assert.Equal(ActionStatus.Ignored, page.SaveObject());
            }
        }
    }
}
