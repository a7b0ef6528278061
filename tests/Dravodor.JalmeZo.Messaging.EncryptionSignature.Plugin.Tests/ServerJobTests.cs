using System.Linq;
using System.Windows.Forms;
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
	}
}
