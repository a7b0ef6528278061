using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.ExternalModules;
using Dravodor.AdministratorWizard.UI.NavigationList;
using Dravodor.AdministratorWizard.UI.SettingsControls;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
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
		// Only the console started here: one of an earlier test still closing has its session on an earlier server.
		Form[] open = OpenForms();
		ui.Start();
		Dravodor.JalmeZo.Administrator.MainForm form = null;
		for (int i = 0; i < 240 && form == null; i++)
		{
			Thread.Sleep(500);
			form = (Dravodor.JalmeZo.Administrator.MainForm)OpenForm(f => f is Dravodor.JalmeZo.Administrator.MainForm && !open.Contains(f));
		}
		Assert.NotNull(form);
		// Mono's WindowsFormsSynchronizationContext posts through one static control made on the process's first UI thread: a console
		// started after another one in this test process gets one on its own thread, as the console's own process has (a progress
		// window's BackgroundWorker completes through it).
		form.Invoke((Action)(() =>
		{
			var control = new Control();
			control.CreateControl();
			typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, control);
			Consoles[form] = Tuple.Create(ui, control);
		}));
		// The console shows its first navigation item's page 150 ms after it loads (BaseMainForm's selection timer), which hides a
		// page a test opened before that (a hidden page is not laid out: it kept the size it was added with in a CI run).
		for (int i = 0; i < 60 && form.Invoke((Func<object>)(() => form.VisibleControl)) == null; i++)
			Thread.Sleep(500);
		return form;
	}

	static readonly System.Collections.Generic.Dictionary<Form, Tuple<Thread, Control>> Consoles = new System.Collections.Generic.Dictionary<Form, Tuple<Thread, Control>>();

	/// <summary>Closes the console and waits until its thread has left Main. Under Mono a console that showed an error window may
	/// keep its message loop running after its main form has closed; its thread, reading the same X connection, can then take the
	/// X events another console's thread waits for (XplatUIX11.ProcessGraphicsExpose), and that console hangs.</summary>
	internal static void CloseConsole(Form form)
	{
		WaitForDialogsToClose(form);
		form.Invoke((Action)form.Close);
		Tuple<Thread, Control> console = Consoles[form];
		Consoles.Remove(form);
		// Mono posts the loop's quit message to a window of its first UI thread when the console's thread has lost its main form's
		// context (after its error window): the quit message is posted to a window of the console's own thread instead.
		if (!console.Item1.Join(10000))
		{
			Type xplatui = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI"), msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
			xplatui.GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null).Invoke(null, new object[] { console.Item2.Handle, Enum.ToObject(msg, 0x12), IntPtr.Zero, IntPtr.Zero });
		}
		Assert.True(console.Item1.Join(30000), "the console did not end");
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
			CloseConsole(form);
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
			Assert.True((bool)form.Invoke((Func<object>)(() => users.Controls.Find("_FilterLabel", true)[0].Bounds is var label && users.Controls.Find("_FilterTextBox", true)[0].Bounds is var box
				&& label.Top < box.Bottom && box.Top < label.Bottom && label.Right <= box.Left)), "the filter's label is not beside its box");
			Assert.Equal("Админка JalmeZo", (string)form.Invoke((Func<object>)(() => form.Text)));
		}
		finally
		{
			CloseConsole(form);
		}
	}

	/// <summary>The module's row's Status cell, as the page's list shows it (null before the list has read the row's values).</summary>
	static string StatusOf(Dravodor.JalmeZo.Administrator.MainForm form, Control page, string name)
	{
		return (string)form.Invoke((Func<object>)(() =>
		{
			DataGridViewRow row = List(page).DataGridView.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => (string)r.Cells[1].FormattedValue == name);
			return row == null ? null : row.Cells[2].FormattedValue;
		}));
	}

	static string WaitForStatus(Dravodor.JalmeZo.Administrator.MainForm form, Control page, string name, ExternalModuleInformation.StatusEnum status)
	{
		string expected = ModuleProperty.GetStatusString(status);
		for (int i = 0; i < 120 && StatusOf(form, page, name) != expected; i++)
			Thread.Sleep(500);
		return StatusOf(form, page, name);
	}

	/// <summary>Selects the module's row and clicks the page's toolbar button (posted: it shows its progress window modal), then waits
	/// until the row's Status reads the status given. The page sets its buttons from the selected row's status, and the button acts on
	/// the selected row (not the first one the list selects, when other modules are registered): the row is selected, and again
	/// until the button is on, as a user clicks it (the status reaches the console through the server's
	/// event, which under a loaded machine may come after the page's one-second pause behind a start).</summary>
	static void ClickAndWaitForStatus(Dravodor.JalmeZo.Administrator.MainForm form, Control page, string name, string button, ExternalModuleInformation.StatusEnum status)
	{
		var toolStripButton = (ToolStripButton)page.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
		var grid = List(page).DataGridView;
		for (int i = 0; i < 60; i++)
		{
			form.Invoke((Action)(() => grid.CurrentCell = null));
			Thread.Sleep(250);
			form.Invoke((Action)(() => grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].FormattedValue == name).Cells[1]));
			Thread.Sleep(250);
			if ((bool)form.Invoke((Func<object>)(() => toolStripButton.Enabled)))
				break;
		}
		Assert.True((bool)form.Invoke((Func<object>)(() => toolStripButton.Enabled)), button + " is not enabled");
		form.BeginInvoke((Action)(() => toolStripButton.PerformClick()));
		string shown = WaitForStatus(form, page, name, status);
		Assert.True(shown == ModuleProperty.GetStatusString(status), (string)form.Invoke((Func<object>)(() => string.Join("; ", List(page).DataGridView.Rows.Cast<DataGridViewRow>()
			.Select(r => r.Cells[1].FormattedValue + ": " + r.Cells[2].FormattedValue)) + " | " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " " + f.Text)))));
		WaitForDialogsToClose(form);
	}

	/// <summary>Waits until the console shows no window but its main form (a progress window closes a second after the status
	/// changes): a console closed behind its modal window stays open, and the next test's StartConsole would take it.</summary>
	static void WaitForDialogsToClose(Form form)
	{
		for (int i = 0; i < 120 && OpenForm(f => f != form) != null; i++)
			Thread.Sleep(250);
	}

	static Form OpenForm(Func<Form, bool> match)
	{
		return OpenForms().FirstOrDefault(f => f.IsHandleCreated && f.Visible && match(f));
	}

	static Form[] OpenForms()
	{
		// The console's thread opens and closes forms meanwhile: a changed list is read again.
		while (true)
			try { return Application.OpenForms.Cast<Form>().ToArray(); }
			catch (InvalidOperationException) { }
	}

	[Fact]
	public void ExternalModulesPageListsTheRegisteredModulesWithTheirStatus()
	{
		// The "Physical person subsystem" library module, registered from its shipped package in the server's modules folder (it
		// looks itself up by its unique name as it starts) and run by the server's embedded loader.
		string harness = Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") ?? Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(ConsolePagesTests).Assembly.Location)), "JalmeZo.ServerHarness");
		var session = (Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(
			ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		var modules = session.ExternalModulesManager;
		ExternalModuleInformation package = Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules.Helper.ReadAutoconfig(session,
			Path.Combine(harness, "EM", "Dravodor.JalmeZo.ExternalModules.PhysicalPerson", "autoconfig.xml"));
		string name = package.DisplayName;
		// Another test on this database may have registered it.
		ExternalModuleInformation left = modules.GetExternalModules().SingleOrDefault(m => m.UniqueName == package.UniqueName);
		if (left != null)
			modules.UnregisterExternalModule(left.ObjectID);
		package.StartupType = ExternalModuleInformation.StartupTypeEnum.Manual;
		modules.RegisterExternalModule(package);
		int registered = modules.GetExternalModules().Length;

		var form = StartConsole();
		try
		{
			Control page = ShowPage<Dravodor.AdministratorWizard.UI.ExternalModules.ExternalModulesControlHolder>(form);
			Assert.IsType<Dravodor.AdministratorWizard.UI.ExternalModules.ExternalModulesContainer>(page);
			Assert.Equal(registered, Rows(form, page));
			AssertListFillsThePane(form, page);
			// The page shows the status the server holds, and follows Start and Stop.
			Assert.Equal(ModuleProperty.GetStatusString(ExternalModuleInformation.StatusEnum.Stopped), WaitForStatus(form, page, name, ExternalModuleInformation.StatusEnum.Stopped));
			ClickAndWaitForStatus(form, page, name, "_StartToolStripButton", ExternalModuleInformation.StatusEnum.Started);
			ClickAndWaitForStatus(form, page, name, "_StopToolStripButton", ExternalModuleInformation.StatusEnum.Stopped);
			// The module's details, its row selected (the list loaded again after Stop selects its first row), name it: its object is
			// named by its category's display attribute, not "Без названия".
			var label = (Label)page.GetType().GetField("_LabelModuleNamePreview", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
			var grid = List(page).DataGridView;
			form.Invoke((Action)(() => grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].FormattedValue == name).Cells[1]));
			for (int i = 0; i < 40 && !((string)form.Invoke((Func<object>)(() => label.Text))).EndsWith(" " + name); i++)
				Thread.Sleep(250);
			Assert.EndsWith(" " + name, (string)form.Invoke((Func<object>)(() => label.Text)));
		}
		finally
		{
			CloseConsole(form);
			modules.UnregisterExternalModule(modules.GetExternalModules().Single(m => m.UniqueName == package.UniqueName).ObjectID);
		}
	}

	static Form WaitForForm(Func<Form, bool> match)
	{
		for (int i = 0; i < 240; i++)
		{
			Form form = OpenForm(match);
			if (form != null)
				return form;
			Thread.Sleep(500);
		}
		return null;
	}

	/// <summary>
	/// Connect new module on a package of the server's modules folder whose library holds no module: Run registers it, the server's
	/// start fails, and the console shows why (the loader's own failure, which the server's exception carries).
	/// </summary>
	[Fact]
	public void ConnectNewModuleShowsWhyAModuleCannotStart()
	{
		string built = Path.GetDirectoryName(Path.GetDirectoryName(typeof(ConsolePagesTests).Assembly.Location));
		string harness = Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") ?? Path.Combine(built, "JalmeZo.ServerHarness");
		string package = "Package" + Guid.NewGuid().ToString("N");
		string name = "Package module " + package;
		string folder = Path.Combine(harness, "EM", package);
		Directory.CreateDirectory(folder);
		File.Copy(Path.Combine(harness, "Dravodor.TemplateLibrary.dll"), Path.Combine(folder, "Dravodor.TemplateLibrary.dll"));
		File.WriteAllText(Path.Combine(folder, "autoconfig.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<AutoconfigParameters>" +
			"<UniqName>" + name + "</UniqName><DisplayNames><DisplayName>" + name + "</DisplayName></DisplayNames>" +
			"<RelativePath>" + package + "\\Dravodor.TemplateLibrary.dll</RelativePath><ModuleType>Embedded</ModuleType></AutoconfigParameters>");
		var modules = ((Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(
			ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl))).ExternalModulesManager;

		var form = StartConsole();
		try
		{
			Control page = ShowPage<ExternalModulesControlHolder>(form);
			form.BeginInvoke((Action)(() => ((ToolStripButton)page.GetType().GetField("_ConnectNewModuleToolStripButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).PerformClick()));
			var dialog = (ConnectNewModuleForm)WaitForForm(f => f is ConnectNewModuleForm);
			Assert.True(dialog != null, "no dialog");
			dialog.Invoke((Action)(() =>
			{
				var combo = (ComboBox)typeof(ConnectNewModuleForm).GetField("_ExternalModuleComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
				combo.SelectedItem = combo.Items.OfType<ExternalModule>().Single(m => m.UniqueName == name);
			}));
			dialog.BeginInvoke((Action)(() => ((Button)typeof(ConnectNewModuleForm).GetField("_RunButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick()));
			var shown = (Dravodor.FUIS.ErrorUI.ExceptionForm)WaitForForm(f => f is Dravodor.FUIS.ErrorUI.ExceptionForm);
			Assert.True(shown != null, "no error shown");
			string why = (string)shown.Invoke((Func<object>)(() => shown.ExtendedMessage));
			// The loader's failure, which the server's exception carries.
			Assert.True(why.Contains(typeof(TypeLoadException).FullName + ":"), why);
			shown.Invoke((Action)(() => shown.DialogResult = DialogResult.OK));
			// The restart offer that follows; Cancel keeps the console running.
			Form restart = WaitForForm(f => f.GetType().Name == "MessageBoxForm");
			restart.Invoke((Action)(() => restart.DialogResult = DialogResult.Cancel));
			WaitForDialogsToClose(form);
		}
		finally
		{
			CloseConsole(form);
			ExternalModuleInformation left = modules.GetExternalModules().SingleOrDefault(m => m.UniqueName == name);
			if (left != null)
				modules.UnregisterExternalModule(left.ObjectID);
			try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}
