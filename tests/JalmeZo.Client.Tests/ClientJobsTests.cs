using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using JalmeZo.ServerHarness;
using Xunit;
using Xunit.Abstractions;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using MessagingSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using ServerOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dialog = Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog;
using ExceptionForm = Dravodor.FUIS.ErrorUI.ExceptionForm;
using ViewSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes;
using PropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

namespace JalmeZo.Client.Tests
{
	/// <summary>
	/// The client's jobs after its login, run as a user runs them in the client that LoggedInClient started and logged in
	/// (its own login dialog, browser window, menus and object windows) against the server ServerProcess runs.
	/// </summary>
	[Collection(LoggedInClient.Collection)]
	public class ClientJobsTests
	{
		readonly LoggedInClient _Client;
		readonly ITestOutputHelper _Output;

		public ClientJobsTests(LoggedInClient client, ITestOutputHelper output)
		{
			_Client = client;
			_Output = output;
		}

		TreeView Tree { get { return _Client.Browser.ObjectsTree.TreeView; } }

		/// <summary>A second session of the same user, straight to the server (what the server holds).</summary>
		static ISession ServerSession()
		{
			return (ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		}

		static string DisplayName(ISession session, DS.OID oid)
		{
			var value = session.ObjectDataManager.GetProperties(oid, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value;
			return value.Discriminator == DS.ptError.ConstVal ? null : value.GetstrVal();
		}

		static string[] ChildrenNames(ISession session, DS.OID parent, DS.TPropertyTag container)
		{
			return session.ObjectDataManager.GetChildren(new[] { parent }, new[] { container }, default(DS.TableRestriction), default(DS.SortOrderSet))
				.Select(oid => DisplayName(session, oid)).ToArray();
		}

		static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in Nodes(node.Nodes)) yield return child;
			}
		}

		static IEnumerable<Control> Descendants(Control control)
		{
			foreach (Control child in control.Controls)
			{
				yield return child;
				foreach (Control descendant in Descendants(child)) yield return descendant;
			}
		}

		static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				yield return item;
				var dropDown = item as ToolStripDropDownItem;
				if (dropDown != null)
					foreach (ToolStripItem child in Items(dropDown.DropDownItems)) yield return child;
			}
		}

		RootObjectTreeNode PrivateRoot()
		{
			return _Client.OnUi(() => Tree.Nodes.OfType<RootObjectTreeNode>()
				.First(n => ServerOID.Equals(n.Object.Id, _Client.Session.UserPrivateRootOID)));
		}

		/// <summary>The "Folders" node of the user's private folders (their PR_CONTAINER_HIERARCHY), expanded.</summary>
		ObjectsContainerTreeNode MessageFoldersNode()
		{
			var root = PrivateRoot();
			return _Client.OnUi(() =>
			{
				root.Expand();
				var node = root.Nodes.OfType<ObjectsContainerTreeNode>()
					.First(n => DS.TPropertyTagExtensions.IsEquals(n.ContainerAttribute.Tag, MessagingSchema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY));
				node.Expand();
				return node;
			});
		}

		/// <summary>The rows of the object list the browser shows for its selected node (display names, or the column's values).</summary>
		string[] ListedNames(string header = "Display name")
		{
			return _Client.OnUi(() =>
			{
				var grid = Descendants(_Client.Browser).OfType<DataGridView>().First(g => g.Visible);
				int column = grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header).Index;
				return Enumerable.Range(0, grid.RowCount).Select(r => Convert.ToString(grid[column, r].Value)).ToArray();
			});
		}

		/// <summary>The property card (the object's "Object" page: a property grid over the object's properties) shown in a window.</summary>
		static PropertyGrid Card(Control window)
		{
			return Descendants(window).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.View>()
				.Select(v => Descendants(v).OfType<PropertyGrid>().First()).First();
		}

		static PropertyDescriptor CardProperty(PropertyGrid card, string name)
		{
			return TypeDescriptor.GetProperties(card.SelectedObject).Cast<PropertyDescriptor>().First(p => p.DisplayName == name);
		}

		static void Click(Form form, string itemName)
		{
			Items(form.MainMenuStrip.Items).First(i => i.Name == itemName).PerformClick();
		}

		[Fact]
		public void LoginOpensTheBrowserWithTheFoldersOfTheRoot()
		{
			var server = ServerSession();
			string rootName = DisplayName(server, ObjectsSchema.Objects.RootObjectOID);
			string[] rootFolders = ChildrenNames(server, ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy);

			string[] shown = _Client.OnUi(() =>
			{
				var root = Tree.Nodes.OfType<RootObjectTreeNode>().First(n => ServerOID.Equals(n.Object.Id, ObjectsSchema.Objects.RootObjectOID));
				root.Expand();
				Assert.Equal(rootName, root.Text);
				return root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
			});
			Assert.True(_Client.OnUi(() => _Client.Browser.Visible));
			Assert.Contains("Administrator", _Client.OnUi(() => _Client.Browser.Text));
			// The tree shows the root's folders: the system folders that schema validation makes are among the root's children and shown
			// (other jobs on the same database add their own objects to the root).
			var systemFolders = new HashSet<string> { "Categories data storage", "Common Objects", "Service dictionaries", "System dictionaries" };
			Assert.Subset(new HashSet<string>(rootFolders), systemFolders);
			Assert.Subset(new HashSet<string>(shown), systemFolders);
			Assert.Contains(_Client.OnUi(() => PrivateRoot().Text), new[] { "User Private Folders(Administrator)" });
		}

		[Fact]
		public void OpeningAFolderListsItsObjectsAndSelectingAnObjectShowsItsCard()
		{
			var server = ServerSession();
			string[] folders = ChildrenNames(server, _Client.Session.UserPrivateRootOID, MessagingSchema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY);

			var foldersNode = MessageFoldersNode();
			_Client.OnUi(() => Tree.SelectedNode = foldersNode);
			// The list fills its rows as it paints them (a virtual grid): the names stand once the rows are cached.
			string[] listed = null;
			LoggedInClient.WaitUntil(30, () => (listed = ListedNames()).Length == folders.Length && !listed.Contains(""));
			Assert.Equal(folders.OrderBy(n => n), listed.OrderBy(n => n));

			var inbox = _Client.OnUi(() => foldersNode.Nodes.OfType<ObjectTreeNode>().First(n => n.Text == "Inbox"));
			_Client.OnUi(() => Tree.SelectedNode = inbox);
			string shownName = null;
			LoggedInClient.WaitUntil(30, () => _Client.OnUi(() =>
			{
				var card = Descendants(_Client.Browser).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.View>()
					.SelectMany(v => Descendants(v).OfType<PropertyGrid>()).FirstOrDefault(g => g.SelectedObject != null);
				shownName = card == null ? null : Convert.ToString(CardProperty(card, "Display name").GetValue(card.SelectedObject));
				return shownName != null;
			}));
			Assert.Equal("Inbox", shownName);
		}

		[Fact]
		public void FolderCreatedFromTheMenuIsInTheTreeAndAPropertyEditedOnItsCardIsStored()
		{
			string name = "Client folder " + Guid.NewGuid().ToString("N").Substring(0, 8);
			var foldersNode = MessageFoldersNode();
			var browser = _Client.Browser;

			// The tree's context menu: Create object, then the category in the "Child categories" dialog.
			_Client.OnUi(() => Tree.SelectedNode = foldersNode);
			var create = _Client.OnUi(() => Items(((Control)browser.ObjectsTree).ContextMenuStrip.Items).First(i => i.Name == "ActionCreateNewObject"));
			Assert.True(_Client.OnUi(() => create.Enabled));
			_Client.BeginOnUi(() => create.PerformClick());
			var categories = LoggedInClient.WaitForForm<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.ChildCategoriesForm>(30);
			LoggedInClient.OnUi(categories, () =>
			{
				var list = Descendants(categories).OfType<ListView>().First();
				list.Items.Cast<ListViewItem>().First(i => i.Text == "Messages folder").Selected = true;
				((Button)categories.AcceptButton ?? Descendants(categories).OfType<Button>().First(b => b.Text == "OK")).PerformClick();
			});

			// The new object's window: its name on the card, then File > Save and close.
			var window = LoggedInClient.WaitForForm(f => f != browser && f.MainMenuStrip != null && Descendants(f).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.View>().Any(), 60);
			LoggedInClient.OnUi(window, () =>
			{
				// With the messaging plug-in loaded the window opens on its folder form, whose name box is what it saves.
				var nameBox = Descendants(window).OfType<TextBox>().FirstOrDefault(t => t.Name == "_NameTextBox");
				if (nameBox != null)
					nameBox.Text = name;
				else
				{
					var card = Card(window);
					CardProperty(card, "Display name").SetValue(card.SelectedObject, name);
				}
				Click(window, "ActionSaveObjectAndCloseForm");
			});
			LoggedInClient.WaitUntil(30, () => window.IsDisposed || !LoggedInClient.OnUi(window, () => window.Visible));

			var server = ServerSession();
			Assert.Contains(name, ChildrenNames(server, _Client.Session.UserPrivateRootOID, MessagingSchema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY));
			ObjectTreeNode created = null;
			LoggedInClient.WaitUntil(30, () =>
			{
				// The tree's Refresh (its context menu) on the folders node reads its children again.
				_Client.OnUi(() =>
				{
					Tree.SelectedNode = foldersNode;
					Items(((Control)browser.ObjectsTree).ContextMenuStrip.Items).First(i => i.Name == "ActionRefresh").PerformClick();
					foldersNode.Expand();
				});
				created = _Client.OnUi(() => foldersNode.Nodes.OfType<ObjectTreeNode>().FirstOrDefault(n => n.Text == name));
				return created != null;
			});

			// Open it from the folder's list (File > Open objects), change its name on the card, save and close; open it again.
			string renamed = name + " renamed";
			Form opened = _OpenFromList(foldersNode, name);
			LoggedInClient.OnUi(opened, () =>
			{
				var card = Card(opened);
				CardProperty(card, "Display name").SetValue(card.SelectedObject, renamed);
				Click(opened, "ActionSaveObjectAndCloseForm");
			});
			LoggedInClient.WaitUntil(30, () => opened.IsDisposed || !LoggedInClient.OnUi(opened, () => opened.Visible));

			Assert.Equal(renamed, DisplayName(server, created.Object.Id));
			Form reopened = _OpenFromList(foldersNode, renamed);
			try
			{
				Assert.Equal(renamed, LoggedInClient.OnUi(reopened, () =>
				{
					var card = Card(reopened);
					return Convert.ToString(CardProperty(card, "Display name").GetValue(card.SelectedObject));
				}));
			}
			finally
			{
				LoggedInClient.OnUi(reopened, () => reopened.Close());
			}
		}

		[Fact]
		public void AWrongPasswordShowsTheLoginErrorAndTheLoginDialogStaysOpen()
		{
			// A second start of the client hands its arguments to the running one (JalmeZoClientRemoteManager.Run), whose
			// Program asks for the connection in its login dialog again; Run returns when that start is over.
			var before = LoggedInClient.OpenForms();
			var secondStart = new Thread(() => new Dravodor.JalmeZo.Client.JalmeZoClientRemoteManager().Run(new string[0])) { IsBackground = true };
			secondStart.Start();
			var dialog = (Dialog)LoggedInClient.WaitForForm(f => f is Dialog && f.Visible && !before.Contains(f), 60);

			LoggedInClient.OnUi(dialog, () =>
			{
				dialog.Control.ConnectionString = ServerProcess.ConnectionString(ServerProcess.TcpUrl, ServerProcess.AdministratorLogin, "not the password");
				dialog.AcceptButton.PerformClick();
			});
			var error = LoggedInClient.WaitForForm<ExceptionForm>(60);
			string caption = LoggedInClient.OnUi(error, () => error.Text), message = LoggedInClient.OnUi(error, () => error.Message);
			LoggedInClient.OnUi(error, () => error.Close());
			_Output.WriteLine(caption + ": " + message);

			// The error is the dialog's (titled with its caption), and the dialog stays open for another try.
			Assert.Equal(LoggedInClient.OnUi(dialog, () => dialog.Text), caption);
			Assert.Contains("password", message, StringComparison.OrdinalIgnoreCase);
			Thread.Sleep(1000);
			Assert.True(LoggedInClient.OnUi(dialog, () => dialog.Visible && dialog.AcceptButton is Button && ((Button)dialog.AcceptButton).Enabled));

			// Cancel: no second connection, no second browser window.
			LoggedInClient.OnUi(dialog, () => ((Button)dialog.CancelButton).PerformClick());
			Assert.True(secondStart.Join(30000));
			Assert.Single(LoggedInClient.OpenForms().OfType<Dravodor.JalmeZo.UserHelp.BrowserForm>());
		}

		[Fact]
		public void PluginsLoadAtLoginWithoutErrorsAndOfferTheirCommandsInTheBrowsersMenus()
		{
			// Selecting an object makes the browser install the commands of its category (CommandsExtSupport), which loads the
			// plug-ins of the client's Plugins folder (PluginManagment) the first time.
			var root = PrivateRoot();
			_Client.OnUi(() =>
			{
				Tree.SelectedNode = null;
				Tree.SelectedNode = root;
			});
			string[] plugins = Directory.GetDirectories(Path.Combine(LoggedInClient.ClientFolder, "Plugins")).Select(Path.GetFileName).ToArray();
			Func<string[]> notLoaded = () => plugins.Except(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name)).ToArray();
			LoggedInClient.WaitUntil(60, () => notLoaded().Length == 0 || _Client.TraceText.Contains("Failed to load assembly"));
			Assert.DoesNotContain("Failed to load assembly", _Client.TraceText);
			Assert.Empty(notLoaded());

			// Commands the plug-ins register for every object: Edit > Find by OID (OIDFinder), Find QR (QRCodes); Tools > the
			// object deleter's wizard (ObjectDeleter), import of a folder of files (FileImport), organisation structure
			// export (OrgStructureExport), updating the selected employees (ViewUpdater).
			string[] commands = { "OIDFind", "ActionQRFinder", "ObjectDeleterWizard", "ImportFilesToFolder", "Organisation structure export", "ActionViewUpdater" };
			string[] offered = null;
			LoggedInClient.WaitUntil(30, () =>
			{
				offered = _Client.OnUi(() => Items(_Client.Browser.MainMenuStrip.Items).Where(i => i.Available).Select(i => i.Name).ToArray());
				return commands.All(offered.Contains);
			});
			_Output.WriteLine("main menu: " + string.Join(", ", offered));
		}

		[Fact]
		public void TheMenusShowTheTextsOfThePluginsCommands()
		{
			_Client.OnUi(() => { Tree.SelectedNode = null; Tree.SelectedNode = PrivateRoot(); });
			// Texts the designers' comments give (159's second designer piece, 210's), or short ones where no file gives any (164, 206).
			string[] texts = { "Поиск QR-кода", "Номенклатурный Перевод", "Delete objects...", "Apply genders..." };
			string[] shown = null;
			LoggedInClient.WaitUntil(60, () =>
			{
				shown = _Client.OnUi(() => Items(_Client.Browser.MainMenuStrip.Items).Where(i => i.Available).Select(i => i.Text).ToArray());
				return texts.All(shown.Contains);
			});
			Assert.DoesNotContain("FindQR", shown);
			Assert.DoesNotContain("NomenclatureTransferWizardName", shown);
		}

		[Fact]
		public void TheSettingsPagesLabelTheirFieldsRatherThanShowTheirControlsNames()
		{
			_Client.OnUi(() => { Tree.SelectedNode = null; Tree.SelectedNode = PrivateRoot(); });
			// Tools > Settings: each page of the dialog's list in turn, as a user picks them.
			var item = _Client.OnUi(() => Items(_Client.Browser.MainMenuStrip.Items).First(i => (i.Name == "Settings" || i.Name == "_SettingsToolStripMenuItem") && i.Available));
			_Client.BeginOnUi(() => item.PerformClick());
			var settings = LoggedInClient.WaitForForm<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ApplicationSettingsForm>(60);
			try
			{
				var named = LoggedInClient.OnUi(settings, () =>
				{
					var pages = Descendants(settings).OfType<ListView>().First(l => l.Name == "_NavigationListView");
					var found = new List<string>();
					foreach (ListViewItem page in pages.Items)
					{
						pages.SelectedIndices.Clear();
						// A page whose data the harness's server lacks (e.g. the EDMS employees' dictionary) refuses to open.
						try { page.Selected = true; }
						catch (ApplicationException e) { _Output.WriteLine(page.Text + ": " + e.Message); continue; }
						found.AddRange(Descendants(settings).Where(c => c.Visible && (c is Label || c is GroupBox || c is ButtonBase)
							&& System.Text.RegularExpressions.Regex.IsMatch(c.Text, @"^(Label|Group box|Button|Check box|Radio button) ?\d*$"))
							.Select(c => page.Text + ": " + c.Name + " '" + c.Text + "'"));
						// A list's texts (the commands the "all actions" page lists) are no resource keys either.
						found.AddRange(Descendants(settings).OfType<DataGridView>().Where(g => g.Visible).SelectMany(g => g.Rows.Cast<DataGridViewRow>())
							.SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Where(c => c.OwningColumn.Visible && ReadsAsKey(c.Value as string))
							.Select(c => page.Text + ": " + c.OwningColumn.Name + " '" + c.Value + "'"));
					}
					found.AddRange(pages.Items.Cast<ListViewItem>().Where(p => ReadsAsKey(p.Text)).Select(p => "page '" + p.Text + "'"));
					return found;
				});
				// The browser's status bar, and the user card's properties and entry points as the console and the client show them.
				named.AddRange(_Client.OnUi(() =>
				{
					var texts = Descendants(_Client.Browser).OfType<StatusStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
						.Where(i => i.Text != "" && i.Text == Words(i.Name)).Select(i => "status bar: " + i.Name + " '" + i.Text + "'").ToList();
					foreach (Control card in new Control[] { new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users.UserPropertiesControl(),
						new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users.UserEntryPointsControl() })
						using (card)
							texts.AddRange(Descendants(card).OfType<Label>().Where(l => l.Text != "").GroupBy(l => l.Text).Where(g => g.Count() > 1)
								.Select(g => card.GetType().Name + ": '" + g.Key + "' on " + string.Join(", ", g.Select(l => l.Name))));
					return texts;
				}));
				Assert.True(named.Count == 0, string.Join("\n", named));
			}
			finally
			{
				LoggedInClient.OnUi(settings, () => settings.Close());
			}
		}

		/// <summary>A control's name in words, as a text made from it reads (_TotalStatusLabel: "Total status").</summary>
		static string Words(string name)
		{
			string[] words = System.Text.RegularExpressions.Regex.Replace(name.TrimStart('_'), "(?<=[a-z])(?=[A-Z])", " ").Split(' ');
			string text = string.Join(" ", words.Take(words.Length - (words.Length > 1 && words.Last() == "Label" ? 1 : 0))).ToLowerInvariant();
			return text.Length == 0 ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);
		}

		/// <summary>A text that is a resource key or an identifier (ActionAddCollaboratorsText, _Action_EditTemplate_Text).</summary>
		static bool ReadsAsKey(string text)
		{
			return text != null && System.Text.RegularExpressions.Regex.IsMatch(text, @"^\w+$") && System.Text.RegularExpressions.Regex.IsMatch(text, @"[a-z][A-Z]|_");
		}

		[Fact]
		public void AFolderViewsSearchBarShowsItsBoxAndButtonsSideBySideAndListsTheObjectsASearchFinds()
		{
			var server = ServerSession();
			string[] folders = ChildrenNames(server, _Client.Session.UserPrivateRootOID, MessagingSchema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY);
			var foldersNode = MessageFoldersNode();
			_Client.OnUi(() => { Tree.SelectedNode = null; Tree.SelectedNode = foldersNode; });
			LoggedInClient.WaitUntil(30, () => ListedNames().Length == folders.Length);

			// The folder view's search bar: its Search command (the main menu) shows it.
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchControl bar = null;
			_Client.OnUi(() => Items(_Client.Browser.MainMenuStrip.Items).First(i => i.Name == "Search" && i.Available).PerformClick());
			LoggedInClient.WaitUntil(30, () => (bar = _Client.OnUi(() => Descendants(_Client.Browser)
				.OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchControl>().FirstOrDefault(c => c.Visible && c.Width > 0))) != null);
			Func<string, Control> part = name => (Control)typeof(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchControl)
				.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(bar);
			Control line = part("_SearchLineControl"), search = part("_SearchButton"), clear = part("_ClearButton"), fields = part("_AttributesComboBox"),
				embedded = part("_SearchInEmbeddedObjects");
			var bounds = _Client.OnUi(() => new[] { line, search, clear, fields, embedded }.Select(c => c.RectangleToScreen(c.ClientRectangle)).ToArray());
			// The search box, Search and Clear stand side by side, none over another, the box the widest part of the bar.
			Assert.False(bounds.Any(a => bounds.Any(b => a != b && a.IntersectsWith(b))), string.Join(" ", bounds));
			Assert.True(bounds.Skip(1).All(b => bounds[0].Width > b.Width), string.Join(" ", bounds));
			Assert.False(_Client.OnUi(() => Descendants(_Client.Browser).OfType<Label>().Any(l => l.Visible && l.Text == "Label 1")));

			// A word typed in the search box and Search: the list shows the matching folder only.
			_Client.OnUi(() =>
			{
				Descendants(line).OfType<TextBox>().First(t => t.Visible).Text = "Inbox";
				((Button)search).PerformClick();
			});
			string[] found = null;
			LoggedInClient.WaitUntil(30, () => (found = ListedNames()).Length == 1 && found[0] != "");
			Assert.Equal(new[] { "Inbox" }, found);
			// Clear lists all the folders again.
			_Client.OnUi(() => ((Button)clear).PerformClick());
			LoggedInClient.WaitUntil(30, () => ListedNames().Length == folders.Length);

			// The Search command again hides the bar.
			_Client.OnUi(() =>
			{
				Items(_Client.Browser.MainMenuStrip.Items).First(i => i.Name == "Search" && i.Available).PerformClick();
			});
		}

		[Fact]
		public void AViewWithMobileColumnsLoadsWithItsQuickSearchField()
		{
			// A user's view of the Inbox with a layout, a mobile layout and a quick-search field, as saving the view stores them.
			var session = _Client.Session;
			var inbox = session.GetSpecialMessagingFolder(Dravodor.JalmeZo.ApplicationServer.Messaging.SpecialMessagingFolder.Inbox);
			var view = session.ViewsManager.CreateView(new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.ViewDescriptor
			{
				Name = "Quick search view", ContainerTag = MessagingSchema.MessagesFolder.PR_CONTAINER_CONTENTS, UserID = session.ActAsUserOID,
				ParentOID = session.ViewsManager.GetParentForNewUserView(inbox, MessagingSchema.MessagesFolder.PR_CONTAINER_CONTENTS),
			});
			try
			{
				var layout = new MemoryStream();
				Dravodor.JalmeZo.ObjectModel.Data.Views.FieldSettingsManager.Save(new Dravodor.JalmeZo.ObjectModel.Data.Views.ViewInformation
					{ Columns = new Dravodor.JalmeZo.ObjectModel.Data.Views.IFieldSettings[0] }, layout);
				session.Session.ObjectDataManager.SetProperties(view.ID, PropertyBuilder.Create(layout.ToArray(), ViewSchema.Body.Tag),
					PropertyBuilder.Create(layout.ToArray(), ViewSchema.MobileBody.Tag),
					PropertyBuilder.Create("Subject", ViewSchema.QuickSearchSelectedField.Tag));
				using (var holder = session.OpenObject(view.ID))
					Assert.Equal("Subject", session.ViewManager.LoadView(holder).QuickSearchSelectedFieldName);
			}
			finally
			{
				session.Session.ObjectDataManager.DeleteObjects(new[] { view.ID });
			}
		}

		static Control Find(Control window, string typeName)
		{
			return Descendants(window).First(c => c.GetType().Name == typeName && c.Visible);
		}

		/// <summary>The subjects of the messages in the user's Inbox (what the server holds).</summary>
		string[] InboxSubjects()
		{
			var server = ServerSession();
			var inbox = _Client.Session.GetSpecialMessagingFolder(Dravodor.JalmeZo.ApplicationServer.Messaging.SpecialMessagingFolder.Inbox);
			var messages = server.ObjectDataManager.GetChildren(new[] { inbox }, new[] { MessagingSchema.MessagesFolder.PR_CONTAINER_CONTENTS }, default(DS.TableRestriction), default(DS.SortOrderSet));
			return messages.Length == 0 ? new string[0] : server.ObjectDataManager.GetProperties(messages, new[] { MessagingSchema.Message.PR_SUBJECT })
				.Select(p => p[0].Value.Discriminator == DS.ptError.ConstVal ? "" : p[0].Value.GetstrVal()).ToArray();
		}

		/// <summary>The message window shown whose subject matches, with its message's page brought to the front as the user clicks it.</summary>
		static Form MessageWindow(Func<string, bool> subject, Func<Form, bool> match = null)
		{
			var window = LoggedInClient.WaitForForm(f => f.Visible && (match == null || match(f)) && Descendants(f).Any(c => c.Name == "_SendButton")
				&& subject(Descendants(f).First(c => c.GetType().Name == "SubjectRichTextBox").Text), 60);
			LoggedInClient.OnUi(window, () =>
			{
				Control page = Descendants(window).First(c => c.Name == "_SendButton");
				while (page != null && !(page is TabPage)) page = page.Parent;
				if (page != null) ((TabControl)page.Parent).SelectedTab = (TabPage)page;
			});
			return window;
		}

		[Fact]
		public void ANewMessageWrittenFromTheFileMenuArrives()
		{
			string subject = "Typed " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string line = "Body of " + subject;
			string login = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.GetKeyValue(_Client.ConnectionString, "Login");
			var browser = _Client.Browser;
			var foldersNode = MessageFoldersNode();
			// Inbox > Messages.
			var inbox = _Client.OnUi(() =>
			{
				var folder = foldersNode.Nodes.OfType<ObjectTreeNode>().First(n => n.Text == "Inbox");
				folder.Expand();
				return folder.Nodes.OfType<ObjectsContainerTreeNode>()
					.First(n => DS.TPropertyTagExtensions.IsEquals(n.ContainerAttribute.Tag, MessagingSchema.MessagesFolder.PR_CONTAINER_CONTENTS));
			});
			_Client.OnUi(() => Tree.SelectedNode = inbox);

			LoggedInClient.WaitUntil(30, () => _Client.OnUi(() => Items(browser.MainMenuStrip.Items).Any(i => i.Name == "FolderViewFormActions.ActionCreateNewMessage")));
			// File > Create > Create message: the user types the recipient (his own login) into To, the subject and a body line, then Send.
			_Client.BeginOnUi(() => Click(browser, "FolderViewFormActions.ActionCreateNewMessage"));
			var window = MessageWindow(s => s == "");
			var to = LoggedInClient.OnUi(window, () => Descendants(window).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailRecipientsContainer>().First().RecipientListControlTo.RichTextBox.RichTextBox);
			TypeInto(window, to, login);
			TypeInto(window, Find(window, "SubjectRichTextBox"), subject);
			// The body lies below the window's visible part: the user scrolls the window down to it.
			var bodyBox = LoggedInClient.OnUi(window, () => BodyBox(window));
			LoggedInClient.OnUi(window, () =>
			{
				for (Control c = bodyBox.Parent; c != null; c = c.Parent)
				{
					var scrolled = c as ScrollableControl;
					if (scrolled != null && scrolled.AutoScroll && scrolled.VerticalScroll.Visible)
						scrolled.AutoScrollPosition = new System.Drawing.Point(-scrolled.AutoScrollPosition.X, scrolled.VerticalScroll.Maximum);
				}
			});
			TypeInto(window, bodyBox, line);
			Assert.Equal(new[] { login, subject }, LoggedInClient.OnUi(window, () => new[] { to.Text, Find(window, "SubjectRichTextBox").Text }));
			LoggedInClient.OnUi(window, () => ((Button)Descendants(window).First(c => c.Name == "_SendButton")).PerformClick());
			LoggedInClient.WaitUntil(60, () => InboxSubjects().Contains(subject));

			// The arrived message opened from the list (File > Open objects): its window shows the typed body line, read-only.
			var opened = LoggedInClient.OpenForms();
			_SelectInList(inbox, subject, "Subject");
			_Client.BeginOnUi(() => Click(browser, "OpenObjects"));
			var received = LoggedInClient.WaitForForm(f => !opened.Contains(f) && f.Visible && Descendants(f).Any(c => c.GetType().Name == "BodyControl"), 60);
			try
			{
				// Its message's page brought to the front, as the user clicks it.
				LoggedInClient.OnUi(received, () =>
				{
					Control page = Descendants(received).First(c => c.GetType().Name == "BodyControl");
					while (page != null && !(page is TabPage)) page = page.Parent;
					if (page != null) ((TabControl)page.Parent).SelectedTab = (TabPage)page;
				});
				TextBox body = null;
				LoggedInClient.WaitUntil(30, () => (body = LoggedInClient.OnUi(received, () => Descendants(received).Any(c => c.GetType().Name == "HtmlEditor") ? BodyBox(received) : null)) != null);
				LoggedInClient.WaitUntil(30, () => LoggedInClient.OnUi(received, () => body.Text).Contains(line));
				Assert.True(LoggedInClient.OnUi(received, () => body.ReadOnly || !body.Enabled));
			}
			finally
			{
				LoggedInClient.OnUi(received, () => received.Close());
			}

			// The message chosen in the list, Actions > Reply, Reply to all and Forward: each opens a new message window with the
			// subject and (replies) the sender filled in; sent (forwarded to his own login), it arrives.
			foreach (var answer in new[] { Tuple.Create("Reply", "RE:"), Tuple.Create("ReplyToAll", "RE:"), Tuple.Create("Forward", "FW:") })
			{
				int count = InboxSubjects().Count(s => s == answer.Item2 + subject);
				var before = LoggedInClient.OpenForms();
				_SelectInList(inbox, subject, "Subject");
				_Client.BeginOnUi(() => Click(browser, "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames." + answer.Item1));
				var reply = MessageWindow(s => true, f => !before.Contains(f));
				LoggedInClient.WaitUntil(30, () => _Client.OnUi(() => Find(reply, "SubjectRichTextBox").Text) == answer.Item2 + subject);
				to = _Client.OnUi(() => Descendants(reply).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailRecipientsContainer>().First().RecipientListControlTo.RichTextBox.RichTextBox);
				if (answer.Item1 == "Forward")
					_Client.OnUi(() => to.Text = login);
				else
					Assert.Contains("Administrator", _Client.OnUi(() => to.Text));
				_Client.OnUi(() => ((Button)Descendants(reply).First(c => c.Name == "_SendButton")).PerformClick());
				LoggedInClient.WaitUntil(60, () => InboxSubjects().Count(s => s == answer.Item2 + subject) == count + 1);
			}
		}

		/// <summary>The message body editor's editing surface.</summary>
		static TextBox BodyBox(Form window)
		{
			return Descendants(window).First(c => c.GetType().Name == "HtmlEditor").Controls.OfType<TextBox>().First();
		}

		/// <summary>
		/// Clicks into the box and types the text with xdotool (X key events, as the keyboard gives them). Xvfb has no window manager,
		/// which gives the window the user clicks the X input focus (Mono's X11 driver moves the focus by a click only inside the window
		/// that holds it): the test gives it to the message window first, as a window manager does. The "new items" balloon takes the
		/// focus while it is shown: it is let go first, and when it came while the keys were typed, the box is emptied and typed again.
		/// </summary>
		static void TypeInto(Form window, Control box, string text)
		{
			for (int attempt = 1; ; attempt++)
			{
				LoggedInClient.WaitUntil(30, () => !LoggedInClient.OpenForms().Any(f => f.GetType().Name == "BalloonWindow"));
				LoggedInClient.OnUi(box, () => box.Text = "");
				string title = LoggedInClient.OnUi(window, () => window.Text);
				var point = LoggedInClient.OnUi(box, () => box.PointToScreen(new System.Drawing.Point(5, box.Height / 2)));
				Xdotool("search --limit 1 --onlyvisible --name \"^" + System.Text.RegularExpressions.Regex.Replace(title, @"[\]\[\\.^$*+?(){}|]", @"\$0") + "$\" windowfocus --sync");
				Xdotool("mousemove --sync " + point.X + " " + point.Y + " click 1 sleep 0.3 type --delay 30 \"" + text + "\"");
				try
				{
					LoggedInClient.WaitUntil(10, () => LoggedInClient.OnUi(box, () => box.Text) == text);
					return;
				}
				catch (TimeoutException) when (attempt < 3) { Console.WriteLine("TypeInto: attempt " + attempt + " got \"" + LoggedInClient.OnUi(box, () => box.Text) + "\""); }
			}
		}

		static string Xdotool(string arguments)
		{
			var start = new System.Diagnostics.ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			using (var xdotool = System.Diagnostics.Process.Start(start))
			{
				string output = xdotool.StandardOutput.ReadToEnd();
				xdotool.WaitForExit();
				return output;
			}
		}

		/// <summary>Selects the folders node, the row of the object in its list, and File > Open objects: the object's window.</summary>
		Form _OpenFromList(TreeNode folderNode, string name)
		{
			var browser = _Client.Browser;
			var before = LoggedInClient.OpenForms();
			_SelectInList(folderNode, name);
			_Client.BeginOnUi(() => Click(browser, "OpenObjects"));
			return LoggedInClient.WaitForForm(f => !before.Contains(f) && f.MainMenuStrip != null
				&& Descendants(f).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.View>().Any(), 60);
		}

		/// <summary>
		/// Selects the folders node and the row of the object in its list (by display name or the column's value), as the user clicks
		/// them: once the list shows it, in one step (the list reloads as news arrive).
		/// </summary>
		void _SelectInList(TreeNode folderNode, string name, string header = "Display name")
		{
			_Client.OnUi(() => { Tree.SelectedNode = null; Tree.SelectedNode = folderNode; });
			LoggedInClient.WaitUntil(30, () => _Client.OnUi(() =>
			{
				var grid = Descendants(_Client.Browser).OfType<DataGridView>().First(g => g.Visible);
				string[] listed = ListedNames(header);
				int row = Array.IndexOf(listed, name);
				if (row < 0)
				{
					// The list fetches the rows it shows: the user scrolls down to the rows not yet shown (choosing none on the way: an
					// encrypted message chosen asks for its key's password).
					int next = Array.IndexOf(listed, "");
					if (next >= 0)
						grid.FirstDisplayedScrollingRowIndex = next;
					return false;
				}
				grid.ClearSelection();
				grid.CurrentCell = grid[grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header).Index, row];
				grid.Rows[row].Selected = true;
				return true;
			}));
		}

		/// <summary>Closes the window, answering No when it asks whether to save (the "new items" balloon, which may come meanwhile, aside).</summary>
		static void CloseWithoutSaving(Form window)
		{
			var open = LoggedInClient.OpenForms();
			window.BeginInvoke((MethodInvoker)(() => window.Close()));
			LoggedInClient.WaitUntil(30, () =>
			{
				var question = LoggedInClient.OpenForms().FirstOrDefault(f => !open.Contains(f) && f.Visible && f.GetType().Name != "BalloonWindow");
				if (question != null)
					LoggedInClient.OnUi(question, () => Descendants(question).OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick());
				return !LoggedInClient.OpenForms().Contains(window);
			});
		}

		[Fact]
		public void ARecipientChosenThroughToIsInTheNewMessagesToBox()
		{
			var browser = _Client.Browser;
			var foldersNode = MessageFoldersNode();
			// Inbox > Messages, then File > Create > Create message.
			var inbox = _Client.OnUi(() =>
			{
				var folder = foldersNode.Nodes.OfType<ObjectTreeNode>().First(n => n.Text == "Inbox");
				folder.Expand();
				return folder.Nodes.OfType<ObjectsContainerTreeNode>()
					.First(n => DS.TPropertyTagExtensions.IsEquals(n.ContainerAttribute.Tag, MessagingSchema.MessagesFolder.PR_CONTAINER_CONTENTS));
			});
			_Client.OnUi(() => Tree.SelectedNode = inbox);
			LoggedInClient.WaitUntil(30, () => _Client.OnUi(() => Items(browser.MainMenuStrip.Items).Any(i => i.Name == "FolderViewFormActions.ActionCreateNewMessage")));
			_Client.BeginOnUi(() => Click(browser, "FolderViewFormActions.ActionCreateNewMessage"));
			var window = MessageWindow(s => s == "");
			Form book = null;
			try
			{
				var recipients = LoggedInClient.OnUi(window, () => Descendants(window).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailRecipientsContainer>().First());

				// To: the address book. The user picks the book in its tree, the user in its list, the book's To button, then OK.
				var before = LoggedInClient.OpenForms();
				window.BeginInvoke((MethodInvoker)(() => recipients.RecipientListControlTo.Button.PerformClick()));
				book = LoggedInClient.WaitForForm(f => !before.Contains(f) && f.Visible
					&& Descendants(f).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.AddressBooksView.AddressesBookView>().Any(), 60);
				var view = LoggedInClient.OnUi(book, () => Descendants(book).OfType<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.AddressBooksView.AddressesBookView>().First());
				// The user's own entry: the book that lists him chosen in the tree, his row in its list.
				var grid = (DataGridView)null;
				int row = -1;
				LoggedInClient.WaitUntil(30, () => LoggedInClient.OnUi(book, () => view.ObjectsTreeViewControl.TreeView.Nodes.Count) > 0);
				var books = LoggedInClient.OnUi(book, () => view.ObjectsTreeViewControl.TreeView.Nodes.Cast<TreeNode>().ToArray());
				foreach (var node in books)
				{
					LoggedInClient.OnUi(book, () => { view.ObjectsTreeViewControl.TreeView.SelectedNode = node; });
					try
					{
						LoggedInClient.WaitUntil(20, () => LoggedInClient.OnUi(book, () =>
						{
							grid = Descendants(view).OfType<DataGridView>().FirstOrDefault(g => g.Visible);
							row = grid == null ? -1 : Enumerable.Range(0, grid.RowCount).Where(r => grid.Rows[r].Cells.Cast<DataGridViewCell>()
								.Any(c => Convert.ToString(c.Value) == "Administrator")).DefaultIfEmpty(-1).First();
							return row >= 0;
						}));
						break;
					}
					catch (TimeoutException) { Console.WriteLine("Book " + LoggedInClient.OnUi(book, () => node.Text) + ": no Administrator row"); }
				}
				Assert.True(row >= 0, "no book lists the user");
				LoggedInClient.OnUi(book, () =>
				{
					grid.ClearSelection();
					grid.CurrentCell = grid.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
					grid.Rows[row].Selected = true;
				});
				var bookTo = LoggedInClient.OnUi(book, () => view.MailRecipientsContainer.RecipientListControlTo);
				LoggedInClient.OnUi(book, () => bookTo.Button.PerformClick());
				LoggedInClient.WaitUntil(10, () => LoggedInClient.OnUi(book, () => bookTo.RichTextBox.RichTextBox.Text) != "");
				LoggedInClient.OnUi(book, () => Descendants(view).OfType<Button>().First(b => b.Name == "_OKButton").PerformClick());

				// The book closes and the message's To box holds the user.
				LoggedInClient.WaitUntil(30, () => !LoggedInClient.OpenForms().Contains(book));
				Assert.Contains("Administrator", LoggedInClient.OnUi(window, () => recipients.RecipientListControlTo.RichTextBox.RichTextBox.Text));
			}
			finally
			{
				// The message is not sent: the book (when the test failed with it open) and the message's window are closed without saving.
				if (book != null && LoggedInClient.OpenForms().Contains(book))
					CloseWithoutSaving(book);
				CloseWithoutSaving(window);
			}
		}
	}
}
