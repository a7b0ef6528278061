using System.Drawing;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    // A plug-in's shared base class: exported, but cannot be created.
    public abstract class PluginScanBaseCommandsInfo : ICommandsExtensionInfo
    {
        public Image Icon { get { return null; } }
        public abstract string UniqueName { get; }
        public string Name { get { return UniqueName; } }
        public string Description { get { return UniqueName; } }
        public string[] CategoryNames { get { return new[] { "Test.PluginScan.Category" }; } }
        public string[] GetCategoryAttributeNames(string categoryName) { return null; }
        public IActionInfo[] ActionInfos { get { return new IActionInfo[0]; } }
        public ICommandsExtension Create() { return null; }
    }

    public class PluginScanCommandsInfo : PluginScanBaseCommandsInfo
    {
        public override string UniqueName { get { return "Test.PluginScan.Commands"; } }
    }

    public class PluginScanTests
    {
        [Fact]
        public void ExtensionBesideAnAbstractBaseIsRegistered()
        {
            PluginManagment.LoadExtensionsFromAssembly(typeof(PluginScanTests).Assembly);

            var infos = PluginManagment.GetCommandsExtensionInfo(new[] { "Test.PluginScan.Category" }, null);
            Assert.Contains(infos, info => info.UniqueName == "Test.PluginScan.Commands");
        }
    }
}
