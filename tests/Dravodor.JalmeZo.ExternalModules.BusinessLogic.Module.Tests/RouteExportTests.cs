using Xunit;
using ExportedRoute = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ImportExport.Route;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.Tests
{
    public class RouteExportTests
    {
        // An exported route template is read back from the returned stream as it stands.
        [Fact]
        public void AnExportedRouteReadsBackFromTheReturnedStream()
        {
            var route = new ExportedRoute { Name = "Approval", RouteCategoryID = "42" };
            using (var stream = route.Serialize())
            {
                ExportedRoute read = new ExportedRoute().Deserialize(stream);
                Assert.Equal("Approval", read.Name);
                Assert.Equal("42", read.RouteCategoryID);
            }
        }
    }
}
