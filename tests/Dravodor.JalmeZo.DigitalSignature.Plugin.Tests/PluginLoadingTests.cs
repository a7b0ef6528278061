using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.Tests
{
    public class PluginLoadingTests
    {
        private const string SignedObjects = "JalmeZo.System.Data.DigitalSignature.Object with digital signatures";

        static PluginLoadingTests()
        {
            // The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests.
            PluginManagment.PluginsPath = System.AppDomain.CurrentDomain.BaseDirectory;
        }

        [Fact]
        public void ObjectsWithSignaturesOfferTheSignatureList()
        {
            string[] forms = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { SignedObjects }, null)
                .Select(info => info.UniqueName).ToArray();
            Assert.Contains(DigitalSignatureFormNames.DIGITAL_SIGNATURE_FORM_UNIQUE_NAME, forms);
        }
    }
}
