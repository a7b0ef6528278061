using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.CryptoProviders;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using JalmeZo.ServerHarness;
using Xunit;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Tests
{
	/// <summary>The plug-in in a client logged in to the server: its Security page of the client's settings, its new message window.</summary>
	public class ServerJobTests : IClassFixture<ServerProcess>
	{
		const string SecurityPage = "Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.SecuritySettingsControl";

		static ServerJobTests()
		{
			LoggedInClient.LoadPlugins();
		}

		[Fact]
		public void TheSecuritySettingsPageOpensAndListsTheSMimeAndPgpProviders()
		{
			var session = LoggedInClient.Login();
			// Tools > Settings (the client's ApplicationSettingsForm), the user picks the Security page: no native crypto plug-in
			// library is installed, so it lists the plug-in's own providers.
			var providers = LoggedInClient.Run(() =>
			{
				using (var settings = ApplicationSettingsFormHelper.OpenNewApplicationSettingsForm(session))
				{
					settings.Show();
					var pages = LoggedInClient.Find<ListView>(settings, "_NavigationListView");
					pages.SelectedIndices.Clear();
					pages.Items[SecurityPage].Selected = true;
					Application.DoEvents();
					return LoggedInClient.Find<ListBox>(settings, "_ListBox").Items.Cast<string>().ToArray();
				}
			});
			Assert.Equal(new[] { "S/MIME", "PGP" }, providers);
		}

		[Fact]
		public void ANewMessageWindowOpensWithTheEncryptedOutboundForm()
		{
			var session = LoggedInClient.Login();
			var helper = new MessagingHelper(session, null);
			// The user writes a new message: its window (a draft in the drafts folder) shows the plug-in's outbound form in place
			// of the messaging plug-in's own.
			var forms = LoggedInClient.Run(() =>
			{
				Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder draft;
				var window = helper.CreateNewOutboundMessageForm(out draft);
				window.Show();
				Application.DoEvents();
				return LoggedInClient.All<OutboundMessageEncryptedForm>((Control)window).Count();
			});
			Assert.Equal(1, forms);
			// Closing it, the client asks whether to save the unsaved draft: the user closes the question.
			LoggedInClient.WhenShown("MessageBoxForm", question => question.Close(), helper.Dispose);
		}

		[Fact]
		public void AMailSignedAndEncryptedWithSMimeInTheNewMessageWindowIsOpenedDecryptedFromTheInbox()
		{
			const string password = "Key-Secret-1";
			var session = LoggedInClient.Login();
			// The administrator's address (JALMEZO "Administrator") names its key; a key of an earlier run is removed first.
			string storageName = EMLCryptoProvidersHelper.CertificateExtensionForSmime("Administrator");
			var earlier = EMLCryptoProvidersHelper.GetCertificateStorage(session.Session, storageName);
			if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(earlier))
				session.Session.ObjectDataManager.RemoveChildren(new[] { session.ActAsUserOID }, new[] { new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS } }, new[] { new[] { new[] { earlier } } });
			Action<Form> typePassword = form =>
			{
				LoggedInClient.Find<TextBox>(form, "_Password_TextBox2").Text = password;
				LoggedInClient.Find<Button>(form, "_Button_OK").PerformClick();
			};

			// Tools > Settings > Security: the user picks S/MIME, its settings, Create for the address, and types the key's password.
			LoggedInClient.Run(() =>
			{
				using (var settings = ApplicationSettingsFormHelper.OpenNewApplicationSettingsForm(session))
				{
					settings.Show();
					var pages = LoggedInClient.Find<ListView>(settings, "_NavigationListView");
					pages.SelectedIndices.Clear();
					pages.Items[SecurityPage].Selected = true;
					Application.DoEvents();
					LoggedInClient.Find<ListBox>(settings, "_ListBox").SelectedItem = "S/MIME";
					LoggedInClient.WhenShown("EmlCertificatesManagerForm", manager =>
					{
						LoggedInClient.WhenShown("CertificatePasswordForm", typePassword, LoggedInClient.Find<Button>(manager, "_CreateButton").PerformClick);
						manager.Close();
					}, LoggedInClient.Find<Button>(settings, "_SecurityButton").PerformClick);
				}
				return 0;
			});
			X509Certificate2 certificate;
			using (var stored = EMLCryptoProvidersHelper.OpenStorageStream(session.Session, EMLCryptoProvidersHelper.GetCertificateStorage(session.Session, storageName)))
			{
				var bytes = new byte[stored.Length];
				stored.Position = 0;
				stored.Read(bytes, 0, bytes.Length);
				certificate = new X509Certificate2(new X509Certificate2(bytes, password).RawData);
			}
			// The key is self-signed: the user trusts it, as the S/MIME provider checks the signer's chain.
			var trusted = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
			trusted.Open(OpenFlags.ReadWrite);
			trusted.Add(certificate);
			var inbox = session.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
			// The client's browser window (its BrowserFormHolder's, the context form of its sessions): the user picks his Inbox in
			// it, and the plug-in, whose commands install as an object is picked, extends its form manager (it opens the messages
			// its windows show and gives the new message's window the site that encrypts).
			var browser = LoggedInClient.Run(() =>
			{
				var shown = new Dravodor.JalmeZo.Client.BrowserFormHolder(session, false, null, ServerProcess.AdministratorLogin, false).BrowserForm;
				shown.Show();
				Application.DoEvents();
				shown.ObjectsTree.SelectItems(new Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectedItem(session.OpenObject(inbox)));
				Application.DoEvents();
				return shown;
			});
			var helper = new MessagingHelper(session, null);
			try
			{
				// The user writes a message to its own address, chooses Encrypt and Sign on the form and sends it; the key's
				// password is asked for.
				string subject = "Sealed " + Guid.NewGuid().ToString("N");
				LoggedInClient.Run(() =>
				{
					Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder draft;
					var window = helper.CreateNewOutboundMessageForm(out draft);
					window.Show();
					Application.DoEvents();
					var form = LoggedInClient.All<OutboundMessageEncryptedForm>((Control)window).Single();
					var page = (TabPage)form.Parent;
					((TabControl)page.Parent).SelectedTab = page;
					Application.DoEvents();
					((IOutboundMessageForm)form).Subject = subject;
					// The form fills its From field as it is activated, which under load comes after the first events: the user waits to
					// see his address there.
					var from = ((IOutboundMessageForm)form).MailRecipientsContainer.RecipientListControlFrom.RichTextBox.Items;
					for (int i = 0; i < 200 && from.Count == 0; i++, System.Threading.Thread.Sleep(50))
						Application.DoEvents();
					// The user picks its address in the From field: the form writes the sender into the message only when that
					// field changed, and the encryption reads it from the message before the server fills it in.
					((IOutboundMessageForm)form).MailRecipientsContainer.RecipientListControlFrom.Dirty = true;
					((IOutboundMessageForm)form).MailRecipientsContainer.RecipientListControlTo.RichTextBox.RichTextBox.Text = "Administrator";
					// The form's Encrypt and Sign buttons (its actions, as their buttons run them).
					((IOutboundMessageForm)form).ActionManager.FindFUISAction(OutboundMessageEncryptedForm.ActionEncryptMessageName).Do();
					((IOutboundMessageForm)form).ActionManager.FindFUISAction(OutboundMessageEncryptedForm.ActionDigitalSignMessageName).Do();
					LoggedInClient.WhenShown("CertificatePasswordForm", typePassword, LoggedInClient.Find<Button>(form, "_SendButton").PerformClick);
					return 0;
				});

				// It arrives in the inbox.
				DS.OID received = default(DS.OID);
				for (int i = 0; i < 60 && received.Equals(default(DS.OID)); i++, System.Threading.Thread.Sleep(500))
				{
					var messages = session.Session.ObjectDataManager.GetChildren(inbox, MessagesFolder.PR_CONTAINER_CONTENTS);
					var subjects = session.Session.ObjectDataManager.GetProperties(messages, new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT });
					for (int m = 0; m < messages.Length; m++)
						if (subjects[m][0].Value.Discriminator == DS.ptString8.ConstVal && subjects[m][0].Value.GetstrVal() == subject)
							received = messages[m];
				}
				Assert.False(received.Equals(default(DS.OID)), "not delivered");
				// Opened there (by the browser's form manager) it is decrypted with the key, whose password the user types.
				string[] status = null;
				LoggedInClient.WhenShown("CertificatePasswordForm", typePassword, () =>
				{
					using (var opened = browser.FormManager.FormManagerSite.OpenObject(session, received))
						status = opened[AdditionalPropertyTags.DecriptionResult.Tag].StringValues;
				});
				Assert.Contains("Message successully decrypted", status);
				Assert.Contains(status, s => s.StartsWith("Signature is valid"));
			}
			finally
			{
				trusted.Remove(certificate);
				trusted.Close();
				helper.Dispose();
				browser.Dispose();
			}
		}
	}
}
