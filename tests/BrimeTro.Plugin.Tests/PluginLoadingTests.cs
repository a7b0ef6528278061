using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace BrimeTro.Plugin.Tests
{
    public class PluginLoadingTests
    {
        private static string[] Forms(FormContext context, string category, string attribute = null)
        {
            Assert.NotNull(Plugin.Assembly);
            string[][] attributes = attribute == null ? null : new[] { new[] { attribute } };
            return PluginManagment.GetFormInfo(context, new[] { category }, attributes).Select(info => info.UniqueName).ToArray();
        }

        [Fact]
        public void PortalDocumentsListTheirAcknowledgementsInAContainerAndTheSettingsFormIsATab()
        {
            Assert.Contains("BrimeTro.Plugin.DocumentForm", Forms(FormContext.InplaceContainer, "BrimeTro.OBTELIXPortal.Document"));
            Assert.Contains("BrimeTro.Plugin.PortalOBTELIXForm", Forms(FormContext.Inplace, "BrimeTro.OBTELIXPortal.Settings"));
            Assert.Contains("BrimeTro.Library.ManagementForm", Forms(FormContext.Inplace, "BrimeTro.BrimeTro library"));
        }

        [Fact]
        public void CommandFormsWithoutAControlAreHiddenInplaceForms()
        {
            Assert.Contains("BrimeTro.Plugin.MailingPhantomForm", Forms(FormContext.Hidden, "JalmeZo.System.Messaging.Object with Mailing"));
            Assert.Contains("BrimeTro.Plugin.RegFolderPhantomForm", Forms(FormContext.Hidden, "JalmeZo.EDMS.For registration.Folder", "Documents"));
        }
    }
}
