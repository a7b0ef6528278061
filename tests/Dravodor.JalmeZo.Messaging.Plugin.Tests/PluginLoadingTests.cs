using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Messaging.Plugin.Tests
{
    public class PluginLoadingTests
    {
        static PluginLoadingTests()
        {
            LoadPlugins();
        }

        /// <summary>
        /// The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests. The
        /// loader skips an assembly that is loaded already, so this runs before any test touches the plug-in's types.
        /// </summary>
        internal static void LoadPlugins()
        {
            PluginManagment.PluginsPath = System.AppDomain.CurrentDomain.BaseDirectory;
            PluginManagment.GetFormInfo(FormContext.Inplace, new[] { Message.CategoryName }, null);
        }

        private static string[] UniqueNames(FormContext context, string category)
        {
            return PluginManagment.GetFormInfo(context, new[] { category }, null).Select(info => info.UniqueName).ToArray();
        }

        [Fact]
        public void ReceivedMessagesOpenInTheMailFormAndFoldersListTheirMessages()
        {
            Assert.Contains("Dravodor.JalmeZo.Messaging.Plugin.InboundMessageForm", UniqueNames(FormContext.Inplace, InboundMessage.CategoryName));
            Assert.Contains("Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.Folder.MessagesContainerForm",
                UniqueNames(FormContext.InplaceContainer, InboundMessagesFolder.Category.Name));
        }

        [Fact]
        public void TheMailFormIsNotOfferedAsAContainer()
        {
            Assert.DoesNotContain("Dravodor.JalmeZo.Messaging.Plugin.InboundMessageForm", UniqueNames(FormContext.InplaceContainer, InboundMessage.CategoryName));
        }
    }
}
