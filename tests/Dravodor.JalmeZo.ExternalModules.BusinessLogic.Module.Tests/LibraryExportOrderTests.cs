using System;
using System.Reflection;
using Xunit;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.Tests
{
    // The exporter puts the library's categories in dependency order before writing them.
    public class LibraryExportOrderTests
    {
        static readonly Assembly Module = typeof(ExternalModule).Assembly;

        [Fact]
        public void ALibraryWithoutCategoriesOrdersToNothing()
        {
            Type resolverType = Module.GetType("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.OrderResolver", true);
            Type feedType = Module.GetType("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.IDependenceFeed", true);
            object resolver = Activator.CreateInstance(resolverType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { null, Array.CreateInstance(feedType, 0) }, null);

            var ordered = (Array)resolverType.GetMethod("GetOrdered").Invoke(resolver, null);

            Assert.Equal(0, ordered.Length);
        }
    }
}
