using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Vchasno.Plugin.Tests
{
    public class PluginLoadingTests
    {
        static PluginLoadingTests()
        {
            // The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests.
            PluginManagment.PluginsPath = System.AppDomain.CurrentDomain.BaseDirectory;
        }

        private static string[] Forms(FormContext context, string category)
        {
            return PluginManagment.GetFormInfo(context, new[] { category }, null).Select(info => info.UniqueName).ToArray();
        }

        [Fact]
        public void OutgoingDocumentsShowInplaceAndIncomingOnesInAWindow()
        {
            // Named as strings: PluginManagment skips a plug-in that is already loaded, as naming its types here would do.
            string[] inplace = Forms(FormContext.Inplace, "JalmeZo.Vchasno.Outgoing.Document");
            string[] window = Forms(FormContext.Window, "JalmeZo.Vchasno.Incoming.BaseDocument");
            Assert.Contains("Dravodor.JalmeZo.Vchasno.Plugin.DocumentFormOutgoing", inplace);
            Assert.Contains("Dravodor.JalmeZo.Vchasno.Plugin.DocumentIncomingForm", window);
        }
    }
}
