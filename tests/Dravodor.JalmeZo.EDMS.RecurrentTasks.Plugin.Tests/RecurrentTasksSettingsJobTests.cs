using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin.Tests
{
    // The recurrent tasks plug-in (079), loaded by the client from its Plugins folder. What it offers is a page of the recurrent tasks
    // library (whether a task's term is its activation date) and a page of the client's settings (the default time of recurrent
    // tasks); the recurring task's own form with its schedule is the object model's (037 View/RecurrentTasks), not the plug-in's.
    // The job here: the default time chosen on the plug-in's page of the settings dialog is kept in the user's settings on the server.
    public class RecurrentTasksSettingsJobTests : IClassFixture<PluginClient>
    {
        const string SettingsPage = "Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin.GlobalSettings.RecurrentTasksSettingsControlInfo";

        readonly PluginClient _Client;

        public RecurrentTasksSettingsJobTests(PluginClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin");
        }

        [Fact]
        public void TheDefaultTimeChosenInTheSettingsIsKeptInTheUsersSettings()
        {
            // A time this run chooses (another run may have stored another one).
            DateTime time = DateTime.Today.AddHours(7).AddSeconds(new Random().Next(1, 3600));

            // The user opens the settings (ApplicationSettingsForm), picks the recurrent tasks page, sets the time and presses OK.
            _Client.OnUi(() =>
            {
                var settings = new ApplicationSettingsForm(_Client.Session);
                settings.Show();
                var pages = PluginClient.Find<ListView>(settings, "_NavigationListView");
                Assert.True(pages.Items.ContainsKey(SettingsPage), "the settings list no recurrent tasks page");
                pages.SelectedIndices.Clear();
                pages.Items[SettingsPage].Selected = true;
                PluginClient.Find<DateTimePicker>(settings, "_DefaultTime").Value = time;
                PluginClient.Find<Button>(settings, "_OKButton").PerformClick();
                settings.Close();
            });

            // Another login of the same user reads it back from the server.
            using (JalmeZoSession again = PluginClient.Login(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl)))
                Assert.Equal(time.ToLongTimeString(), again.UserSettingsManager.Settings.RecurrentTaskTime);
        }

        [Fact]
        public void AMonthlyTaskOnThe30thThatRanOnJanuary30thRunsNextOnFebruary28th()
        {
            // The schedule the task's form shows is the server's (ReccurentTaskManager); February has no 30th.
            DateTime next = _Client.Session.Session.ReccurentTaskManager.GetNextReccurentDate(new DateTime(2026, 1, 30, 9, 0, 0), 30, 0,
                Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.RecurrentTypes.Monthly, new DateTime(2026, 1, 30, 10, 0, 0));
            Assert.Equal(new DateTime(2026, 2, 28, 9, 0, 0), next);
        }
    }
}
