using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using JalmeZo.ServerHarness;
using Xunit;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Tests
{
	/// <summary>The plug-in in a client logged in to the server: its Security page of the client's settings.</summary>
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
	}
}
