using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace BrimeTro.Express.Plugin.Tests
{
    public class PluginLoadingTests
    {
        private static string[] Forms(FormContext context, string category)
        {
            Assert.NotNull(Plugin.Assembly);
            return PluginManagment.GetFormInfo(context, new[] { category }, null).Select(info => info.UniqueName).ToArray();
        }

        [Fact]
        public void ReceivedAndOutgoingMessagesGetTheDocumentTab()
        {
            Assert.Contains("BrimeTro.Express.Plugin.DocumentForm", Forms(FormContext.Inplace, "JalmeZo.System.Messaging.Inbound message"));
            Assert.Contains("BrimeTro.Express.Plugin.DocumentFormOutgoing", Forms(FormContext.Inplace, "JalmeZo.System.Messaging.Outbound message"));
            Assert.DoesNotContain("BrimeTro.Express.Plugin.DocumentFormOutgoing", Forms(FormContext.Inplace, "JalmeZo.System.Messaging.Inbound message"));
        }
    }
}
