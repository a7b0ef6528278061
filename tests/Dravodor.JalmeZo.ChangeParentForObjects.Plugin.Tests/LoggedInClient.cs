// For the client plug-ins' job tests: a client logged in to the server that ServerProcess started, made as the client's Program
// does (220 Program._CreateJalmeZoSessionWithUniqueName: a Connector connection, the object model's session with the client's
// view site), its plug-ins found by PluginManagment in the test's own folder, and the object windows the client opens on it.
using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ServerHarness;

static class LoggedInClient
{
	static LoggedInClient()
	{
		// The client scans its Plugins folder; here the test folder holds the plug-in's dll.
		PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
	}

	/// <summary>
	/// Loads the plug-ins (PluginManagment skips an assembly already loaded: a test class that names a plug-in's types calls this
	/// from its static constructor, before any of its methods is compiled).
	/// </summary>
	public static void LoadPlugins()
	{
		PluginManagment.GetCommandsExtensionInfo(null, null);
	}

	public static JalmeZoSession Login()
	{
		string connectionString = ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl);
		var serverSession = (Dravodor.JalmeZo.ApplicationServer.ISession)Connector.Connect(connectionString);
		return new JalmeZoSession(serverSession, "localhost (" + ServerProcess.AdministratorLogin + ")", connectionString, DefaultProfileResolver.Instance)
		{
			ViewSite = new ViewSite(),
			InfoManagerProvider = new InfoManagerProvider(),
		};
	}

	/// <summary>A folder made through the server under the given one (as ServerJobsTests makes one under the root).</summary>
	public static DS.OID NewFolder(JalmeZoSession session, DS.OID parent, string name)
	{
		return session.ObjectDataManager.CreateObject(parent, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
			Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(name,
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
	}

	/// <summary>The object's window, as the client opens it (its form manager), with its plug-ins' forms and commands installed.</summary>
	public static IWindowForm OpenWindow(JalmeZoSession session, DS.OID objectOID)
	{
		return session.ViewSite.CreateFormManager().OpenForm(session, null, objectOID, null, true);
	}

	/// <summary>
	/// A browser window of the client (the session's view site makes it) with the object as a root of its tree, as the client
	/// appends its roots (BrowserFormHolder), the object selected: its forms and commands show in the browser's pane.
	/// </summary>
	public static BrowserForm Browse(JalmeZoSession session, DS.OID objectOID)
	{
		var browser = (BrowserForm)session.ViewSite.CreateBrowserForm();
		var root = session.OpenObject(objectOID);
		root.SetRoot();
		browser.ObjectsTree.AppendRootObject(root, null);
		browser.Show();
		Application.DoEvents();
		browser.ObjectsTree.SelectItems(new SelectedItem(root));
		Application.DoEvents();
		return browser;
	}

	/// <summary>Selects an object in the browser's tree, as a click on its node does.</summary>
	public static void Select(BrowserForm browser, DS.OID objectOID)
	{
		browser.ObjectsTree.SelectItems(new SelectedItem(((JalmeZoSession)browser.ObjectsTree[0].Object.Session).OpenObject(objectOID)));
		Application.DoEvents();
	}

	/// <summary>The object selected in the browser's tree.</summary>
	public static DS.OID Selected(BrowserForm browser)
	{
		Application.DoEvents();
		return browser.ObjectsTree[0].Object.Id;
	}

	/// <summary>
	/// Clicks the command where the client shows it in the browser: its main menu, tool bar and tree context menu (ObjectBrowser
	/// commands), then the menus and context menu of its pane's forms for the selected object (InplaceForm commands).
	/// </summary>
	public static void Perform(BrowserForm browser, string actionName, string text = null)
	{
		Application.DoEvents();
		var pane = (InplaceFormCollectionContainerControl)browser.FormsSupport.CurrentInplaceForm;
		using (var browserMenu = new ContextMenuStrip())
		using (var paneMenu = new ContextMenuStrip())
		{
			browser.InstallCommandsToContextMenu(browserMenu);
			pane.InstallCommandsToContextMenu(paneMenu);
			_Click(actionName, text, browser.MainMenuStrip, ((IToolStripProvider)browser).MainToolStrip, browserMenu,
				paneMenu, ((IToolStripProvider)pane).MainMenu, ((IToolStripProvider)pane).MainToolStrip);
		}
	}

	/// <summary>Clicks the command where the client shows it in the object's window (its forms' menus and context menu).</summary>
	public static void Perform(IWindowForm window, string actionName)
	{
		Application.DoEvents();
		var pane = (InplaceFormCollectionContainerControl)((DefaultWindowForm)window).InplaceFormCollectionContainer;
		using (var paneMenu = new ContextMenuStrip())
		{
			pane.InstallCommandsToContextMenu(paneMenu);
			_Click(actionName, null, paneMenu, ((IToolStripProvider)pane).MainMenu, ((IToolStripProvider)pane).MainToolStrip);
		}
	}

	/// <summary>The extensions' items are made from their action infos (named after them) by the forms' CommandsExtSupport.</summary>
	static void _Click(string actionName, string text, params ToolStrip[] strips)
	{
		var items = strips.Where(strip => strip != null).SelectMany(strip => _Items(strip.Items)).ToArray();
		var item = items.FirstOrDefault(i => i.Name == actionName && (text == null || i.Text == text));
		if (item == null)
			throw new InvalidOperationException("The client shows no command " + actionName + " here: " + string.Join(", ", items.Select(i => i.Name)));
		if (!item.Enabled)
			throw new InvalidOperationException("The command " + actionName + " is disabled.");
		if (item is ToolStripSplitButton split)
			split.PerformButtonClick();
		else
			item.PerformClick();
	}

	/// <summary>The plug-in assembly as PluginManagment loaded it (found through its command or form info's unique name).</summary>
	public static System.Reflection.Assembly PlugIn(string uniqueName)
	{
		var command = PluginManagment.GetCommandsExtensionInfo(null, null).FirstOrDefault(i => i.UniqueName == uniqueName);
		if (command != null)
			return command.GetType().Assembly;
		return PluginManagment.GetFormInfo(FormContext.Inplace | FormContext.Window, null, null).First(i => i.UniqueName == uniqueName).GetType().Assembly;
	}

	/// <summary>A string of the plug-in's resources (the texts its menus show).</summary>
	public static string Text(System.Reflection.Assembly plugIn, string resources, string name)
	{
		return new System.Resources.ResourceManager(resources, plugIn).GetString(name);
	}

	/// <summary>The controls of the given type inside a form or control, in their order, as a user sees them.</summary>
	public static System.Collections.Generic.IEnumerable<T> All<T>(Control parent) where T : Control
	{
		foreach (Control child in parent.Controls)
		{
			if (child is T found)
				yield return found;
			foreach (var inner in All<T>(child))
				yield return inner;
		}
	}

	/// <summary>The control of the given name (as its designer names it) inside a form or control.</summary>
	public static T Find<T>(Control parent, string name) where T : Control
	{
		var found = parent.Controls.Find(name, true).OfType<T>().FirstOrDefault();
		if (found == null)
			throw new InvalidOperationException("No " + typeof(T).Name + " " + name + " in " + parent.GetType().Name);
		return found;
	}

	static System.Collections.Generic.IEnumerable<ToolStripItem> _Items(ToolStripItemCollection items)
	{
		foreach (ToolStripItem item in items)
		{
			yield return item;
			if (item is ToolStripDropDownItem dropDown)
				foreach (var child in _Items(dropDown.DropDownItems))
					yield return child;
		}
	}

	/// <summary>
	/// Does what the user does in the first dialog of the named type (named, since PluginManagment skips a plug-in already loaded)
	/// that opens while the work runs. An error dialog of the client (ExceptionForm) that opens meanwhile is closed and its
	/// message fails the work.
	/// </summary>
	public static void WhenShown(string formTypeName, Action<System.Windows.Forms.Form> user, Action work)
	{
		string error = null;
		bool done = formTypeName == null;
		EventHandler idle = (sender, e) =>
		{
			foreach (var form in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible).ToArray())
			{
				if (form is Dravodor.FUIS.ErrorUI.ExceptionForm failure)
				{
					error = error ?? failure.Message + "\n" + failure.ExtendedMessage;
					failure.Close();
				}
				else if (error != null && form.GetType().Name == "MessageBoxForm")
				{
					// After an error the client's windows close; their "save the changes?" question is answered No.
					var no = All<Button>(form).FirstOrDefault(b => b.DialogResult == DialogResult.No) ?? All<Button>(form).FirstOrDefault();
					if (no != null) no.PerformClick(); else form.Close();
				}
				else if (!done && form.GetType().Name == formTypeName)
				{
					done = true;
					user(form);
				}
			}
		};
		Application.Idle += idle;
		try { work(); }
		catch (Exception failure) when (error != null) { throw new InvalidOperationException("The client showed an error: " + error, failure); }
		finally { Application.Idle -= idle; }
		if (error != null)
			throw new InvalidOperationException("The client showed an error: " + error);
		if (!done)
			throw new InvalidOperationException("No " + formTypeName + " was shown.");
	}

	/// <summary>Runs the work and fails with the text of an error dialog of the client that opens meanwhile.</summary>
	public static T Run<T>(Func<T> work)
	{
		T result = default(T);
		WhenShown(null, null, () => result = work());
		return result;
	}
}
