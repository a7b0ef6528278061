using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.GalviNor.Plugin.Tests
{
    public class PluginLoadingTests
    {
        private const string Account = "JalmeZo.Messaging.Transports.GalviNor.Account with GalviNor address";
        private const string AddressBookFolder = "JalmeZo.Messaging.Transports.GalviNor.Address book.Folder";
        private const string AccountPage = "{03FE1BD1-0369-47f3-AF5C-9FAC749AE69C}";
        private const string FolderForm = "Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAddressBookFolderForm";

        /// <summary>
        /// The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests and is
        /// loaded before any test touches its types (they are named as strings: a plug-in already loaded is skipped).
        /// </summary>
        static PluginLoadingTests()
        {
            PluginManagment.PluginsPath = System.IO.Path.GetDirectoryName(typeof(PluginLoadingTests).Assembly.Location);
        }

        private static IFormInfo Find(string category, string uniqueName)
        {
            return PluginManagment.GetFormInfo(FormContext.Inplace, new[] { category }, null).SingleOrDefault(info => info.UniqueName == uniqueName);
        }

        [Fact]
        public void AGalviNorAccountGetsItsPageInPlaceOfTheEmailAddressesList()
        {
            var info = (IFormInfoOverride)Find(Account, AccountPage);
            Assert.NotNull(info);
            Assert.Contains(@"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.System.Messaging.Object with addresses\E-mail addresses", info.OverridenFromsUniqueNames);
        }

        [Fact]
        public void AnAddressBookFolderGetsTheGalviNorFolderFormInPlaceOfTheMessagingOne()
        {
            var info = (IFormInfoOverride)Find(AddressBookFolder, FolderForm);
            Assert.NotNull(info);
            Assert.Contains("Dravodor.JalmeZo.Messaging.Plugin.FolderForm", info.OverridenFromsUniqueNames);
        }

        [Fact]
        public void TheAccountPageOpensWithItsAddressesReadOnly()
        {
            using (var page = (Control)Find(Account, AccountPage).CreateInstance())
            {
                TextBox[] addresses = page.Controls.OfType<TextBox>().Where(box => box.Name.StartsWith("_TextBox_FullAddress")).ToArray();
                Assert.Equal(2, addresses.Length);
                Assert.All(addresses, box => Assert.True(box.ReadOnly));
                Assert.Contains(page.Controls.Cast<Control>(), control => control.Name == "_GalviNorAccountComboBox");
            }
        }
    }
}
