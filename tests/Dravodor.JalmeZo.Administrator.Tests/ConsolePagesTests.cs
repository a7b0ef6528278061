using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.NavigationList;
using Dravodor.AdministratorWizard.UI.SettingsControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ServerHarness;
using Xunit;

/// <summary>
/// The administration console started in this process as its Main starts it, with the server's connection string (so it logs in
/// without its dialog), against the running server; its pages are opened through its navigation items as a click on them does
/// (SettingsControlsManager.ShowControl).
/// </summary>
public class ConsolePagesTests : IClassFixture<ServerProcess>
{
	internal static Dravodor.JalmeZo.Administrator.MainForm StartConsole()
	{
		Type program = typeof(Dravodor.JalmeZo.Administrator.MainForm).Assembly.GetType("Dravodor.JalmeZo.Administrator.Program");
		var ui = new Thread(() => program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { new[] { ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl) } })) { IsBackground = true };
		ui.SetApartmentState(ApartmentState.STA);
		ui.Start();
		Dravodor.JalmeZo.Administrator.MainForm form = null;
		for (int i = 0; i < 240 && form == null; i++)
		{
			Thread.Sleep(500);
			form = Application.OpenForms.OfType<Dravodor.JalmeZo.Administrator.MainForm>().FirstOrDefault(f => f.IsHandleCreated && f.Visible);
		}
		Assert.NotNull(form);
		return form;
	}

	static Control ShowPage(Dravodor.JalmeZo.Administrator.MainForm form, string name)
	{
		var manager = (SettingsControlsManager)typeof(Dravodor.AdministratorWizard.UI.MainForm.BaseMainForm)
			.GetField("_SettingsControlsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		return (Control)form.Invoke((Func<object>)(() =>
		{
			manager.ShowControl(manager.NavigationListItems.Single(item => item.DisplayName == name));
			return form.VisibleControl;
		}));
	}

	internal static Control ShowPage<THolder>(Dravodor.JalmeZo.Administrator.MainForm form)
	{
		var manager = (SettingsControlsManager)typeof(Dravodor.AdministratorWizard.UI.MainForm.BaseMainForm)
			.GetField("_SettingsControlsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		return (Control)form.Invoke((Func<object>)(() =>
		{
			manager.ShowControl(manager.NavigationListItems.Single(item => item.Tag is THolder));
			return form.VisibleControl;
		}));
	}

	static int Rows(Dravodor.JalmeZo.Administrator.MainForm form, Control page)
	{
		int rows = 0;
		for (int i = 0; i < 60 && rows == 0; i++)
		{
			Thread.Sleep(500);
			rows = (int)form.Invoke((Func<object>)(() => List(page).DataGridView.RowCount));
		}
		return rows;
	}

	static ObjectContainerControl List(Control page)
	{
		return (ObjectContainerControl)page.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
			.Single(f => f.FieldType == typeof(ObjectContainerControl)).GetValue(page);
	}

	/// <summary>The page fills the window's right-hand pane and its list the page's width, with more than a few rows' height;
	/// the list's "empty" notice stays hidden while it lists rows.</summary>
	static void AssertListFillsThePane(Dravodor.JalmeZo.Administrator.MainForm form, Control page)
	{
		form.Invoke((Action)(() => form.Size = new System.Drawing.Size(1250, 900)));
		// Mono lays a panel's docked children out again on its resize, which under a loaded X server may come late or be lost: the
		// pane is asked to lay out its page while the test waits.
		for (int i = 0; i < 60 && !(bool)form.Invoke((Func<object>)(() => page.Visible && page.Size == page.Parent.ClientSize)); i++)
		{
			Thread.Sleep(500);
			form.Invoke((Action)(() => page.Parent.PerformLayout()));
		}
		form.Invoke((Action)(() =>
		{
			var grid = List(page).DataGridView;
			Assert.Equal(page.Parent.ClientSize, page.Size);
			Assert.True(page.Width > 900 && grid.Width >= page.Width - 10 && grid.Height > 300, string.Format("page {0}, list {1}", page.Bounds, grid.Bounds));
			var empty = (Label)typeof(ObjectContainerControl).GetField("_LabelSearchResultsEmpty", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(List(page));
			Assert.False(empty.Visible);
		}));
	}

	[Fact]
	public void PagesListTheServersSessionsAndLockedObjects()
	{
		var form = StartConsole();
		try
		{
			Control sessions = ShowPage(form, "Сеансы");
			Assert.IsType<Dravodor.AdministratorWizard.UI.UserSessions.UserSessionsContainer>(sessions);
			// The console's own session is among the server's sessions.
			int rows = 0;
			for (int i = 0; i < 60 && rows == 0; i++)
			{
				Thread.Sleep(500);
				rows = (int)form.Invoke((Func<object>)(() => List(sessions).DataGridView.RowCount));
			}
			Assert.True(rows > 0, "no sessions listed");

			Control locked = ShowPage(form, "Locked objects");
			Assert.IsType<Dravodor.AdministratorWizard.UI.LockedObjects.LockedObjectsContainer>(locked);
			Assert.True((bool)form.Invoke((Func<object>)(() => locked.Visible)));
		}
		finally
		{
			form.Invoke((Action)form.Close);
		}
	}

	[Fact]
	public void UsersPageListsTheServersUsers()
	{
		var form = StartConsole();
		try
		{
			Control users = ShowPage<Dravodor.AdministratorWizard.UI.Users.UsersControlHolder>(form);
			Assert.IsType<Dravodor.AdministratorWizard.UI.Users.UsersControl>(users);
			Assert.True(Rows(form, users) > 0, "no users listed");
			AssertListFillsThePane(form, users);
			Assert.Equal("Админка JalmeZo", (string)form.Invoke((Func<object>)(() => form.Text)));
		}
		finally
		{
			form.Invoke((Action)form.Close);
		}
	}

	[Fact]
	public void ExternalModulesPageListsTheRegisteredModules()
	{
		string name = "Console module " + Guid.NewGuid().ToString("N");
		var session = (Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(
			ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		var modules = session.ExternalModulesManager;
		modules.RegisterExternalModule(new Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation
		{
			ObjectID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, UniqueName = name, DisplayName = name, URL = "tcp://localhost:1/" + name,
			UserAccount = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified,
			StartupType = Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation.StartupTypeEnum.Manual
		});
		int registered = modules.GetExternalModules().Length;

		var form = StartConsole();
		try
		{
			Control page = ShowPage<Dravodor.AdministratorWizard.UI.ExternalModules.ExternalModulesControlHolder>(form);
			Assert.IsType<Dravodor.AdministratorWizard.UI.ExternalModules.ExternalModulesContainer>(page);
			Assert.Equal(registered, Rows(form, page));
			AssertListFillsThePane(form, page);
		}
		finally
		{
			form.Invoke((Action)form.Close);
			modules.UnregisterExternalModule(modules.GetExternalModules().Single(m => m.UniqueName == name).ObjectID);
		}
	}
}
