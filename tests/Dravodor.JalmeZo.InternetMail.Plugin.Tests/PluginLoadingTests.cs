using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.InternetMail.Plugin.Tests
{
    public class PluginLoadingTests
    {
        private const string Pop3Account = "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalPop3Account";
        private const string ImapAccount = "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalIMAPAccount";

        /// <summary>
        /// The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests and is
        /// loaded before any test touches its types.
        /// </summary>
        static PluginLoadingTests()
        {
            PluginManagment.PluginsPath = System.AppDomain.CurrentDomain.BaseDirectory;
            PluginManagment.GetFormInfo(FormContext.Inplace, new[] { Pop3Account }, null);
        }

        private static string[] UniqueNames(string category)
        {
            return PluginManagment.GetFormInfo(FormContext.Inplace, new[] { category }, null).Select(info => info.UniqueName).ToArray();
        }

        [Fact]
        public void ExternalMailAccountsOfferTheirAddressForms()
        {
            Assert.Contains("Dravodor.JalmeZo.InternetMail.Plugin.Address.ExternalInternetMailAddressForm", UniqueNames(Pop3Account));
            Assert.Contains("Dravodor.JalmeZo.InternetMail.Plugin.Address.IMAPExternalInternetMailAddressForm", UniqueNames(ImapAccount));
        }
    }
}
