using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDI.Plugin.Tests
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
            Assert.Contains("Dravodor.JalmeZo.EDI.Plugin.DocumentFormOutgoing", Forms(FormContext.Inplace, "JalmeZo.EDI.Outgoing.Document"));
            Assert.Contains("Dravodor.JalmeZo.EDI.Plugin.DocumentIncomingForm", Forms(FormContext.Window, "JalmeZo.EDI.Incoming.Document"));
            Assert.DoesNotContain("Dravodor.JalmeZo.EDI.Plugin.DocumentIncomingForm", Forms(FormContext.Inplace, "JalmeZo.EDI.Incoming.Document"));
        }
    }
}
