using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Pop3Account = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account;
using MailServer = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.MailServer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.InternetMail.Plugin.Tests
{
    /// <summary>
    /// The plug-in's card of a user's external POP3 account (ExternalInternetMailAddressForm), loaded by the client from its
    /// Plugins folder, in a client logged in to the server: the user types the outgoing server and the password, saves the
    /// card (the password goes through the transport module's security supplier) and clicks Test; the transport module
    /// (182, in the server's embedded loader, as its password changer reaches the server's own encryption) sends a test
    /// message through the account's SMTP server and finds it in the account's POP3 mailbox.
    /// </summary>
    public class AccountTestJobTests : IClassFixture<AccountTestJobTests.MailClient>
    {
        /// <summary>The logged-in client, its server started with a licence that names the transport module (as ModulesServer does).</summary>
        public class MailClient : PluginClient
        {
            static MailClient()
            {
                Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", ModulesServer.LicenseModules);
            }
        }

        const string Module = "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport";
        const string AccountForm = "ExternalInternetMailAddressForm";

        readonly PluginClient _Client;

        public AccountTestJobTests(MailClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.InternetMail.Plugin");
            ModuleProcess.TestFolder = PluginClient.TestFolder;
            ModulesServer.Embedded("InternetMail transport", Module);
        }

        [Fact]
        public void TheAccountsTestSendsThroughItsSmtpServerAndFindsTheMailInItsPop3Mailbox()
        {
            using (var smtp = new LocalSmtpServer())
            using (var mailbox = new LocalPop3Mailbox("secret") { DeliveredBy = smtp })
            {
                var data = _Client.Session.Session.ObjectDataManager;
                DS.OID user = _Client.Session.Session.AccessControlManager.RoleManager.ActingUserOID;
                string address = "account-" + Guid.NewGuid().ToString("N") + "@example.test";
                // The account as the user set it up before (its advanced page holds the ports).
                DS.OID account = data.CreateObject(user, ObjectWithAddresses.AddressHierarchyTag,
                    ObjectPropertyBuilder.Create(Pop3Account.Category.OID, ObjectTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create(address, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("SMTP", Address.PR_ADDR_TYPE),
                    ObjectPropertyBuilder.Create(address, ObjectTags.DisplayName),
                    ObjectPropertyBuilder.Create("127.0.0.1", Pop3Account.Attributes.Pop3ServerAddress.Tag),
                    ObjectPropertyBuilder.Create(mailbox.Port, Pop3Account.Attributes.Pop3Port.Tag),
                    ObjectPropertyBuilder.Create(smtp.Port, Pop3Account.Attributes.SmtpPort.Tag),
                    ObjectPropertyBuilder.Create("mailbox", Pop3Account.Attributes.Pop3Login.Tag));
                try
                {
                    IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, account, null, true));
                    try
                    {
                        _Client.WaitForWindow(window);
                        Control card = _Client.OnUi(() =>
                        {
                            Control page = PluginClient.ShowPage(window, AccountForm);
                            PluginClient.Find<TextBox>(page, "_OutgoingMailServerTextBox").Text = "127.0.0.1";
                            PluginClient.Find<TextBox>(page, "_PasswordTextBox").Text = "secret";
                            return page;
                        });
                        _Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
                        PluginClient.WaitUntil(30, () => data.GetProperties(account, new[] { Pop3Account.Attributes.Pop3Password.Tag })[0]
                            .PropertyTag.Type != DS.ptError.ConstVal, () => string.Join("\n", _Client.TakeShownErrors()) + _Client.TraceText);

                        Label status = _Client.OnUi(() =>
                        {
                            PluginClient.Find<Button>(card, "_TestButton").PerformClick();
                            return PluginClient.Find<Label>(card, "_StatusLabel");
                        });
                        Assert.Empty(_Client.TakeShownErrors());
                        Assert.Empty(_Client.TakeShownMessages());
                        Assert.True(_Client.OnUi(() => status.ForeColor != Color.Red), _Client.OnUi(() => status.Text));
                        LocalSmtpServer.Message sent = smtp.Received.Single(m => m.Text.Contains("Test message #"));
                        Assert.Contains(address, sent.To);
                    }
                    finally
                    {
                        _Client.OnUi(() => window.Form.Close());
                    }
                }
                finally
                {
                    data.RemoveChild(user, ObjectWithAddresses.AddressHierarchyTag, account);
                }
            }
        }

        /// <summary>
        /// The mail server's settings dialog (InternalAccountsSettingsForm, the server page's "mail server settings" link): a
        /// maximum message size of 3000 MB, more than the attribute's bytes can hold, is stored as the largest whole number of
        /// megabytes that fits (2047 MB), not as a wrapped negative size that would refuse every message.
        /// </summary>
        [Fact]
        public void AMaximumMessageSizeAbove2047MegabytesIsStoredAsTheLargestThatFits()
        {
            var data = _Client.Session.Session.ObjectDataManager;
            DS.OID server = MailServer.Objects.MailServerRootOID;
            var before = data.GetProperties(server, new[] { MailServer.Attributes.MaxMessageSize.Tag })[0];
            try
            {
                _Client.OnUi(() =>
                {
                    Type dialog = PluginClient.LoadPlugin("Dravodor.JalmeZo.InternetMail.Plugin")
                        .GetType("Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.InternalAccountsSettingsForm", true);
                    using (var form = (Form)Activator.CreateInstance(dialog, _Client.Session.OpenObject(server)))
                    {
                        form.Show();
                        PluginClient.Find<NumericUpDown>(form, "_TheMaximumAllowableMessageSizeMadeNumericUpDown").Value = 3000;
                        PluginClient.Find<Button>(form, "_OK_Button").PerformClick();
                    }
                });
                Assert.Empty(_Client.TakeShownErrors());
                Assert.Equal(2047 * 1024 * 1024, data.GetProperties(server, new[] { MailServer.Attributes.MaxMessageSize.Tag })[0].Value.GetlVal());
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    var holder = _Client.Session.OpenObject(server);
                    if (before.Value.Discriminator == DS.ptLong.ConstVal)
                        holder[MailServer.Attributes.MaxMessageSize.Tag].IntValue = before.Value.GetlVal();
                    else
                        holder[MailServer.Attributes.MaxMessageSize.Tag].DeleteValue();
                    holder.SaveChanges();
                });
            }
        }
    }
}
