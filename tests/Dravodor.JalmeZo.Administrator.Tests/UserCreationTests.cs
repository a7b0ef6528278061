using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dravodor.AdministratorWizard;
using Dravodor.AdministratorWizard.UI.Users;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ServerHarness;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// One server at a time: the console's test classes (each with its own server) run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The server with the business-logic module (134) registered from its shipped package in the server's modules folder (its
/// autoconfig.xml: an embedded module, display name "Бизнес-логика") and started by the administrator: the module deploys its org
/// structure (department dictionary, department and employee categories) that the console's users page creates employees with.
/// </summary>
public sealed class ServerWithBusinessLogic : IDisposable
{
	public const string ModuleName = "Business logic";

	public readonly ServerProcess Server;

	public ServerWithBusinessLogic()
	{
		// The licence entries the module reads: an empty list of departments (any), and its work statistics (which deploy their
		// operators group and show the console's work statistics page).
		string modules = Environment.GetEnvironmentVariable("JALMEZO_LICENSE_MODULES");
		Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=;WorkStatistics=True;" + modules);
		Server = new ServerProcess();
		Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", modules);
		try
		{
			// The tests run in the runner's own application domain: the harness's build folder is found beside the test assembly's.
			string harness = Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") ?? Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(GetType().Assembly.Location)), "JalmeZo.ServerHarness");
			var session = (Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(
				ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
			ExternalModuleInformation package = Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules.Helper.ReadAutoconfig(session,
				Path.Combine(harness, "EM", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module", "autoconfig.xml"));
			IManager manager = session.ExternalModulesManager;
			ExternalModuleInformation information = manager.GetExternalModules().FirstOrDefault(m => m.UniqueName == ModuleName);
			if (information == null)
			{
				package.StartupType = ExternalModuleInformation.StartupTypeEnum.Manual;
				manager.RegisterExternalModule(package);
			}
			else if (information.URL != package.URL || information.DisplayName != package.DisplayName)
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					manager.StopExternalModule(information.ObjectID);
				information.URL = package.URL;
				information.DisplayName = package.DisplayName;
				manager.ChangeExternalModule(information);
			}
			information = manager.GetExternalModules().First(m => m.UniqueName == ModuleName);
			if (information.Status != ExternalModuleInformation.StatusEnum.Started)
				manager.StartExternalModule(information.ObjectID);
		}
		catch
		{
			Dispose();
			throw;
		}
	}

	public void Dispose()
	{
		Server.Dispose();
	}
}

/// <summary>
/// The console's users page creates a user as the administrator does: Add opens the employee window (037's form manager with the
/// employee category under the actors dictionary's users), the department is chosen in its department dialog, login, name and
/// password are typed, and Save makes the user on the server.
/// </summary>
public class UserCreationTests : IClassFixture<ServerWithBusinessLogic>
{
	static T OnUi<T>(Control control, Func<T> func)
	{
		return (T)control.Invoke((Func<object>)(() => func()));
	}

	static T WaitFor<T>(Func<T> find, int seconds, Func<string> state) where T : class
	{
		var watch = Stopwatch.StartNew();
		T found;
		while ((found = find()) == null)
		{
			if (watch.Elapsed.TotalSeconds > seconds)
				throw new TimeoutException("Waited " + seconds + " s: " + state());
			Thread.Sleep(300);
		}
		return found;
	}

	static IEnumerable<Control> All(Control parent)
	{
		yield return parent;
		foreach (Control child in parent.Controls)
			foreach (Control control in All(child)) yield return control;
	}

	static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
	{
		foreach (TreeNode node in nodes)
		{
			yield return node;
			foreach (TreeNode child in Nodes(node.Nodes)) yield return child;
		}
	}

	static T Find<T>(Control parent, string name) where T : Control
	{
		T found = parent.Controls.Find(name, true).OfType<T>().FirstOrDefault();
		Assert.True(found != null, "no " + name + " in " + parent.GetType().Name + ": " + string.Join(", ", All(parent).Select(c => c.GetType().Name + ":" + c.Name)));
		return found;
	}

	static string OpenForms(Control ui)
	{
		// A message box's text (Mono's MessageBoxForm keeps it in msgbox_text) tells what a waiting box asks.
		return OnUi(ui, () => string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " \"" + f.Text + "\" " + f.Visible
			+ (f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) is FieldInfo text ? " \"" + text.GetValue(f) + "\"" : ""))));
	}

	const string Password = "Console-1";

	/// <summary>Selects the window's tab that holds the named inplace form (as a click on the tab does) and returns the form.</summary>
	static Control ShowTab(Form window, string name)
	{
		return OnUi(window, () =>
		{
			var tabs = Find<TabControl>(window, "_InplaceFormsTabControl");
			TabPage page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Controls.Find(name, false).Any());
			Assert.True(page != null, "no tab with " + name);
			tabs.SelectedTab = page;
			Application.DoEvents();
			return page.Controls.Find(name, false)[0];
		});
	}

	/// <summary>Departments > Add department under the dictionary's root (the page selects it as it loads): the department window, the
	/// name typed in the box its Name label stands by, Save and close stores the department.</summary>
	static void AddDepartment(Dravodor.JalmeZo.Administrator.MainForm form, string name)
	{
		Control page = ConsolePagesTests.ShowPage<Dravodor.AdministratorWizard.UI.Departments.DepartmentsControlHolder>(form);
		form.BeginInvoke((Action)(() => Find<ToolStrip>(page, "_ToolStrip").Items["_AddDepartmentToolStripButton"].PerformClick()));
		Form window = WaitFor(() => OnUi(form, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is IWindowForm && f.Visible && f.Controls.Find("DepartmentPropertyControl", true).Any())), 60, () => OpenForms(form));
		SaveDepartment(form, window, name);
	}

	/// <summary>A new department's window: the name typed in the box its Name label stands by, Save and close stores the department
	/// and closes the window.</summary>
	static void SaveDepartment(Dravodor.JalmeZo.Administrator.MainForm form, Form window, string name)
	{
		Control department = ShowTab(window, "DepartmentPropertyControl");
		OnUi(form, () =>
		{
			var box = Find<TextBox>(department, "_TextBox");
			Assert.Equal("_Label", box.Parent.Controls.OfType<Label>().Single(l => l.Top < box.Bottom && box.Top < l.Bottom).Name);
			box.Text = name;
			return 0;
		});
		var save = OnUi(form, () => ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IToolStripProvider)((IDefaultWindowForm)window).InplaceFormCollectionContainer)
			.ActionManager.FindFUISAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionSaveObjectAndCloseForm));
		// The tool bar's Edit button reads as a text, not as its action's name ("Action edit user").
		string edit = OnUi(form, () => ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl)department).ActionManager
			.FindAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.DepartmentPropertyControl.ActionEditUserName).Text);
		Assert.NotEqual("actionedituser", edit.Replace(" ", "").ToLowerInvariant());
		form.BeginInvoke((Action)(() => save.Do()));
		WaitFor(() => OnUi(form, () => window.Visible ? null : ""), 60, () => OpenForms(form));
		OnUi(form, () => { window.Dispose(); return 0; });
	}

	[Fact]
	public void AddUserCreatesTheUserOnTheServer()
	{
		string login = "console" + Guid.NewGuid().ToString("N").Substring(0, 8);
		var form = ConsolePagesTests.StartConsole();
		try
		{
			IDravodorAdministrativeSession console = form.DravodorAdministrativeSession;
			// A department added on the console's Departments page (a fresh database has none); the user's own is created in the chooser below.
			AddDepartment(form, "Department " + login);

			var users = (UsersControl)ConsolePagesTests.ShowPage<UsersControlHolder>(form);
			// Add: the employee window, shown modal by the page.
			form.BeginInvoke((Action)(() => Find<ToolStrip>(users, "_ToolStrip").Items["_AddUserToolStripButton"].PerformClick()));
			Form window = WaitFor(() => OnUi(form, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is IWindowForm && f.Visible)), 60, () => OpenForms(form));
			// The user's page: login, name, password and its confirmation.
			Control user = ShowTab(window, "UserPropertiesControl");
			OnUi(form, () =>
			{
				Find<TextBox>(user, "_LoginTextBox").Text = login;
				Find<TextBox>(user, "_DisplayNameTextBox").Text = "Console user " + login;
				Find<TextBox>(user, "_PasswordTextBox").Text = Password;
				Find<TextBox>(user, "_PasswordConfirmTextBox").Text = Password;
				return 0;
			});
			// The employee's page: the department chosen in its department dialog.
			Control employee = ShowTab(window, "EmployeePropertiesControl");
			// Each field's label stands on its row, to its left.
			OnUi(form, () =>
			{
				foreach (string pair in new[] { "_EmployeeNumberLabel _EmployeeNumberTextBox", "_ManagerLabel _ManagerComboBox", "_PositionLabel _PositionComboBox", "_DepartmentLabel _DepartmentTextBox",
					"_CompanyLabel _CompanyTextBox", "_LocalTelephoneNumberLabel _LocalTelephoneNumberTextBox", "_OfficeLabel _OfficeTextBox", "_StateLabel _StateComboBox", "_LabelGeoLocation _GeoControl" })
				{
					Control label = Find<Label>(employee, pair.Split()[0]), field = Find<Control>(employee, pair.Split()[1]);
					Assert.True(label.Top < field.Bottom && field.Top < label.Bottom && label.Right <= field.Left, pair + ": " + label.Bounds + ", " + field.Bounds);
				}
				return 0;
			});
			Exception clickFailure = null;
			form.BeginInvoke((Action)(() => { try { Find<Button>(employee, "_ChooseDepartmentButton").PerformClick(); } catch (Exception e) { clickFailure = e; } }));
			var dialog = (Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.ISelectDepartmentDialog)WaitFor(() => OnUi(form, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.ISelectDepartmentDialog && f.Visible)), 60, () => OpenForms(form));
			TreeView tree = OnUi(form, () => All((Form)dialog).OfType<TreeView>().First());
			OnUi(form, () =>
			{
				// The tree of the department dictionary lists the department added on the Departments page; its root, clicked as a user does.
				tree.Nodes[0].Expand();
				Application.DoEvents();
				Assert.Contains(Nodes(tree.Nodes), n => n.Text == "Department " + login);
				tree.SelectedNode = tree.Nodes[0];
				return 0;
			});
			// Create: the list of categories to create in the root, Department chosen, then the new department's window.
			form.BeginInvoke((Action)(() => dialog.ButtonCreateNew.PerformClick()));
			Form categories = WaitFor(() => OnUi(form, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.ChildCategoriesForm && f.Visible)), 60, () => OpenForms(form));
			OnUi(form, () =>
			{
				ListView list = Find<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.CategoriesList>(categories, "_ChildCategoriesView").ChildCategoriesList;
				list.Items.Cast<ListViewItem>().Single(item => item.SubItems[2].Text == "JalmeZo.Business logic.Department").Selected = true;
				Find<Button>(categories, "_ButtonOK").PerformClick();
				return 0;
			});
			Form departmentWindow = WaitFor(() => OnUi(form, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is IWindowForm && f != window && f != (Form)dialog && f.Visible)), 60, () => OpenForms(form));
			SaveDepartment(form, departmentWindow, "Created " + login);
			// The chooser shows the new department by its name, selected; OK gives it to the user.
			WaitFor(() => OnUi(form, () => tree.SelectedNode?.Text == "Created " + login ? "" : null), 30, () => OnUi(form, () => "selected: " + tree.SelectedNode?.Text));
			OnUi(form, () =>
			{
				Assert.True(((Form)dialog).Enabled && dialog.ButtonOK.Enabled, "the chooser is not enabled");
				dialog.ButtonOK.PerformClick();
				return 0;
			});
			Assert.Null(clickFailure);
			WaitFor(() => OnUi(form, () => Find<TextBox>(employee, "_DepartmentTextBox").Text == "Created " + login ? "" : null), 30, () => OpenForms(form));
			// The role's page: the role template (134's employee template; its dictionary names no default), chosen once the department is.
			Control role = ShowTab(window, "RolePropertyControl");
			OnUi(form, () =>
			{
				var templates = Find<ComboBox>(role, "_TemplateComboBox");
				Assert.Contains(templates.Parent.Controls.OfType<Label>(), l => l.Name == "_TemplateNameLabel" && l.Top < templates.Bottom && templates.Top < l.Bottom && l.Right <= templates.Left);
				Assert.True(templates.Enabled, "the template list is not enabled");
				templates.SelectedItem = templates.Items.Cast<object>().Single(t => templates.GetItemText(t) == "Employee");
				return 0;
			});
			// Save and close (posted, so a message box it shows fails the wait below instead of blocking this thread).
			var save = OnUi(form, () =>
			{
				var commands = (Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IToolStripProvider)((IDefaultWindowForm)window).InplaceFormCollectionContainer;
				return commands.ActionManager.FindFUISAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionSaveObjectAndCloseForm);
			});
			Assert.True(save != null && OnUi(form, () => save.Enabled), "Save and close is not enabled");
			form.BeginInvoke((Action)(() => save.Do()));
			WaitFor(() => OnUi(form, () => window.Visible ? null : ""), 60, () => OpenForms(form));
			// The page leaves the closed modal window undisposed; undisposed controls' finalizers, run when the test domain unloads after
			// the display is gone, can fail in Mono's X11 driver (DoubleBuffer.Finalize) and end the runner without its results.
			OnUi(form, () => { window.Dispose(); return 0; });

			// The server has the user, with its name, its department and its password.
			var userManagement = console.JalmeZoSession.Session.AccessControlManager.UserManagment;
			DS.OID created = userManagement.FindUser(login);
			Assert.False(OIDs.IsEmptyOrUnspecified(created), "no user " + login);
			Assert.Equal("Console user " + login, userManagement.GetUserInfos(created)[0].FullName);
			var departmentProperty = console.JalmeZoSession.Session.ObjectDataManager.GetProperties(created, new[] { Employee.Attributes.Department.Tag })[0];
			Assert.Equal("Created " + login, console.JalmeZoSession.GetObjectDisplayName(departmentProperty.Value.GetoidVal()));
			Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, Password));
		}
		finally
		{
			ConsolePagesTests.CloseConsole(form);
		}
	}

	/// <summary>The Groups page lists the server's groups by their names, the schema imports' groups among them (134's route
	/// template operators, `Routes.Schema.Objects.Groups.xml`).</summary>
	[Fact]
	public void GroupsPageListsTheServersGroups()
	{
		var form = ConsolePagesTests.StartConsole();
		try
		{
			Control page = ConsolePagesTests.ShowPage<Dravodor.AdministratorWizard.UI.Actors.ActorsContainerHolder>(form);
			string[] listed = null;
			for (int i = 0; i < 60 && (listed == null || !listed.Contains("Route template operators")); i++)
			{
				Thread.Sleep(500);
				listed = OnUi(form, () => All(page).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>()).Select(item => item.Text).ToArray());
			}
			Assert.True(listed.Contains("Route template operators") && listed.Contains("Administrators"), string.Join(", ", listed));

			// Add group: the group window, its name typed and a member chosen in its actors dialog; Save and close makes it on the
			// server and the page lists it.
			string name = "Console group " + Guid.NewGuid().ToString("N").Substring(0, 8);
			form.BeginInvoke((Action)(() => Find<ToolStrip>(page, "_ToolStrip").Items["_AddActorToolStripButton"].PerformClick()));
			Form window = WaitFor(() => OnUi(form, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is IWindowForm && f.Visible)), 60, () => OpenForms(form));
			Control group = ShowTab(window, "GroupPropertiesControl");
			OnUi(form, () => Find<TextBox>(group, "_GroupTextBox").Text = name);
			// The form's Add action (its toolbar button), which opens the actors dialog.
			form.BeginInvoke((Action)(() => ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Groups.GroupPropertiesControl)group).ActionPerform(
				Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Groups.GroupPropertiesControl.ActionAddName)));
			Form choose = WaitFor(() => OnUi(form, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ChooseActorsForm && f.Visible)), 60, () => OpenForms(form));
			OnUi(form, () =>
			{
				All(choose).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>()).Single(item => item.Text == "Route template operators").Selected = true;
				Find<Button>(choose, "_ButtonOK").PerformClick();
				return 0;
			});
			WaitFor(() => OnUi(form, () => Find<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsList>(group, "_MemberList").ListView.Items.Count == 1 ? "" : null), 30, () => OpenForms(form));
			var commands = OnUi(form, () => ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IToolStripProvider)((IDefaultWindowForm)window).InplaceFormCollectionContainer).ActionManager);
			var save = OnUi(form, () => commands.FindFUISAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionSaveObjectAndCloseForm));
			form.BeginInvoke((Action)(() => save.Do()));
			WaitFor(() => OnUi(form, () => window.Visible ? null : ""), 60, () => OpenForms(form));
			OnUi(form, () => { window.Dispose(); return 0; });
			WaitFor(() => OnUi(form, () => All(page).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>()).Any(item => item.Text == name) ? "" : null), 30, () => OpenForms(form));
			var groups = form.DravodorAdministrativeSession.JalmeZoSession.Session.AccessControlManager.GroupManagment;
			DS.OID created = groups.FindGroups(name).Single();
			Assert.Equal("Route template operators", groups.GetGroupInfos(groups.GetGroups(created)).Single().Name);
		}
		finally
		{
			ConsolePagesTests.CloseConsole(form);
		}
	}

	/// <summary>The work statistics page opens on its settings, with the statistics operators group (134's
	/// `WorkStatistics.Object.GroupReadStatistic.xml`) shown by its name.</summary>
	[Fact]
	public void WorkStatisticsPageOpensOnItsOperatorsGroup()
	{
		var form = ConsolePagesTests.StartConsole();
		try
		{
			ConsolePagesTests.ShowPage<Dravodor.AdministratorWizard.UI.Statistic.StatisticControlHolder>(form);
			WaitFor(() => OnUi(form, () => All(form).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl>()
				.Any(group => Find<Label>(group, "_NameLabel").Text == "Statistics operators") ? "" : null), 60, () => OpenForms(form));
		}
		finally
		{
			ConsolePagesTests.CloseConsole(form);
		}
	}
}
