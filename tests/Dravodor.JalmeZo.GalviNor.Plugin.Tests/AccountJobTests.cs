using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.GalviNor.Provider;
using Dravodor.GalviNor.Provider.FPKProcessor.Tests;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace Dravodor.JalmeZo.GalviNor.Plugin.Tests
{
    // The GalviNor account page of an object with addresses, as the administrator uses it in the object's window.
    public class AccountJobTests : IClassFixture<GalviNorClient>
    {
        const string Page = "GalviNorAccountPropertyControl";
        readonly GalviNorClient _Client;

        public AccountJobTests(GalviNorClient client)
        {
            _Client = client;
        }

        IAccountManager Accounts
        {
            get { return (IAccountManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(GalviNorClient.Module, typeof(IAccountManager).FullName); }
        }

        /// <summary>Opens the object's window in a new client session (which reads the categories as it logs in), shows the GalviNor
        /// page, waits until it shows what it reads (shown), runs the user's work on it and saves the object.</summary>
        void OnPage(DS.OID objectOID, Func<Control, bool> shown, Action<Control> work)
        {
            var viewer = _Client.OnUi(() => PluginClient.Login(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl)));
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => viewer.ViewSite.CreateFormManager().OpenForm(viewer, null, objectOID, null, true));
                _Client.WaitForWindow(window);
                Control page = _Client.OnUi(() => PluginClient.ShowPage(window, Page));
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => shown(page)), () => _Client.OnUi(() => PluginClient.Dump(page)));
                _Client.OnUi(() => work(page));
                _Client.PerformWhenEnabled(window, "ActionSaveObject");
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (window != null) window.Form.Close();
                    viewer.Dispose();
                });
            }
        }

        static string Hint(Control page)
        {
            return string.Join(" ", page.Controls.Find("_FriendlyBlob", true).Single().Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Text));
        }

        [Fact]
        public void ABoxMadeOnSaveIsListedShownUnlockedAndDeleted()
        {
            var data = _Client.Session.Session.ObjectDataManager;
            string name = "GalviNor account " + Guid.NewGuid().ToString("N");
            DS.OID category = data.CategoriesManager.CreateCategory(new CategoryDescription
            {
                Name = name, DisplayName = name,
                ParentCategoryOIDs = new[] { Dravodor.JalmeZo.VelveLin.FMSchema.AccountWithGalviNorAddress.Category.OID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.CategoryOID }
            }, CategoryDescription.Fields.Name | CategoryDescription.Fields.DisplayName | CategoryDescription.Fields.ParentCategoryOIDs, AttributeDescription.Fields.All);
            DS.OID clerk = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create("Clerk", ObjectsSchema.PropertyTags.DisplayName));
            string box = "BOX" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

            // The user turns GalviNor on for the object and names its box: saving makes the box.
            OnPage(clerk, page => PluginClient.Find<CheckBox>(page, "_UseGalviNorForAccountCheckBox").Enabled, page =>
            {
                PluginClient.Find<CheckBox>(page, "_UseGalviNorForAccountCheckBox").Checked = true;
                PluginClient.Find<ComboBox>(page, "_GalviNorAccountComboBox").Text = box;
            });
            PluginClient.WaitUntil(60, () => Accounts.AccountNames.Contains(box), () => _Client.TraceText + _Client.Transport.Output);

            // The page shows the box with its address next under the host's organisation, as the router keeps it; once the box is
            // locked, the page offers to unlock it on save.
            string address = GalviNorInstallation.HostAddress.Replace("PN:_$$HOST", "OU:" + box);
            Assert.Equal(address, Accounts.GetAccountInformation(new[] { box }, AccountInformation.Fields.Address)[0].Address);
            Accounts.SetAccountLock(box, true);
            OnPage(clerk, page => PluginClient.Find<ComboBox>(page, "_GalviNorAccountComboBox").Text != "", page =>
            {
                Assert.Equal(box, PluginClient.Find<ComboBox>(page, "_GalviNorAccountComboBox").Text);
                Assert.Equal(address, ((GalviNorAddress.GalviNorAddressEditor)page.Controls.Find("_TextBox_FullAddress", true).Single()).Address);
                Control blob = page.Controls.Find("_FriendlyBlob", true).Single();
                Assert.Contains(box, Hint(page));
                LinkLabel unlock = blob.Controls.OfType<LinkLabel>().Single();
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(unlock, new object[] { new LinkLabelLinkClickedEventArgs(unlock.Links[0]) });
            });
            PluginClient.WaitUntil(60, () => !Accounts.IsAccountLocked(box));

            // Turning GalviNor off for the object deletes its box on save.
            OnPage(clerk, page => PluginClient.Find<CheckBox>(page, "_UseGalviNorForAccountCheckBox").Checked,
                page => PluginClient.Find<CheckBox>(page, "_UseGalviNorForAccountCheckBox").Checked = false);
            PluginClient.WaitUntil(60, () => !Accounts.AccountNames.Contains(box), () => _Client.TraceText + _Client.Transport.Output);
        }
    }
}
