using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.ArchiveServers;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ArchiveServers.Plugin.Tests
{
	/// <summary>A logged-in client whose server's licence names the document archive (the page's licence key).</summary>
	public class ArchiveClient : PluginClient
	{
		static ArchiveClient()
		{
			Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "DocumentArchive=True");
		}
	}

	// The archive servers page of the client's settings (183), loaded by the client from its Plugins folder, in a client logged in
	// to the server: it lists the archive server stored in the user's settings (connecting to it: here the test's server itself),
	// and a server deleted on the page and saved is gone from the settings stored on the server.
	public class ArchiveServersJobTests : IClassFixture<ArchiveClient>
	{
		const string InfoName = "Dravodor.JalmeZo.ArchiveServers.Plugin.GlobalSettings.DocumentArchiveSettingsControlInfo";
		readonly ArchiveClient _Client;

		public ArchiveServersJobTests(ArchiveClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.ArchiveServers.Plugin");
		}

		[Fact]
		public void ThePageListsTheStoredArchiveServerAndDeletesIt()
		{
			string name = "Archive " + Guid.NewGuid().ToString("N").Substring(0, 6);
			string url = ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl) + ";ServerDisplayName=" + name;
			var settings = _Client.Session.UserSettingsManager;
			settings.Settings.ArchiveServers = new[] { new ArchiveServer { ServerURL = url } };
			settings.SaveSettings();

			// The settings dialog shows the page when the licence names its key, and creates it when the user opens it.
			var info = (IGlobalSettingsInfo2)PluginManagment.GlobalSettingsInfosByPriority.Single(i => i.UniqueName == InfoName);
			Assert.True(bool.Parse(_Client.Session.GetLicenseValue(info.LicenseKey)));
			var host = _Client.OnUi(() => new Form { ShowInTaskbar = false });
			try
			{
				IGlobalSettingsControl page = _Client.OnUi(() =>
				{
					IGlobalSettingsControl control = info.CreateInstance();
					host.Controls.Add(control.SettingsControl);
					host.Show();
					control.Initialize(_Client.Session);
					control.Activate();
					return control;
				});
				ListView list = _Client.OnUi(() => PluginClient.Find<ListView>(host, "_ArchiveServersListView"));
				// Reachable: listed by its name and login, without "not available".
				Assert.Equal(new[] { name + " (Administrator)" }, _Client.OnUi(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));

				_Client.OnUi(() =>
				{
					list.Items[0].Selected = true;
					PluginClient.Find<Button>(host, "_DeleteButton").PerformClick();
					page.SaveChanges();
					_Client.Session.UserSettingsManager.SaveSettings();
				});
			}
			finally
			{
				_Client.OnUi(() => host.Dispose());
			}

			using (var other = PluginClient.Login(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl)))
			{
				other.UserSettingsManager.LoadSettings();
				var stored = other.UserSettingsManager.Settings.ArchiveServers;
				Assert.True(stored == null || stored.All(s => s.ServerURL != url));
			}
		}
	}
}
