/*
 * Adds an object deployment command to the object browser and opens a wizard for the single
 * selected object when the command runs. InstallCommands runs once per view context. It keeps the
 * view site, selection, action manager and tool strip provider in fields, then builds a
 * context-menu item and a main-menu item under the menu named by the action's menu path.
 * UpdateCommands refreshes the stored selection on each selection change, enables both items by
 * one rule, and shows the main-menu item according to a server setting. ActionPerform routes the
 * action name to _Action_Perform, which works on the stored selection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ApplicationServer;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.FUIS;
using Dravodor.FUIS.Settings;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment
{
	internal class CommandsExtension : ICommandsExtension2
	{
		/// <summary>
		/// Name shared with CommandsExtensionInfo. It is used to look up the FUIS action, to find
		/// an existing menu item, and to match ActionPerform calls.
		/// </summary>
		public static string ActionObjectDeployCommandName = "ObjectDeployCommand";

		private ToolStripSeparator _ContextMenuSeparator = new ToolStripSeparator();

		private ToolStripMenuItem _ActionMainMenuItem;
		private ToolStripItem _ActionContextMenuItem;

		private IToolStripProvider _ToolStripProvider;
		private IViewSite _ViewSite;
		private ISelectionContext _SelectionContext;

		private IActionManager _ActionManager;

		/// <summary>
		/// Only the keys are read, so the stored value is always null; the dictionary works as a
		/// set of installed contexts.
		/// </summary>
		private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

		public CommandsExtension() {
		}

		/// <summary>
		/// Returns null until InstallCommands has stored an action manager.
		/// </summary>
		private Dravodor.FUIS.Action _FindFUISActionByName(string name) {
			if (_ActionManager == null) {
				return null;
			}

			return _ActionManager.FindFUISAction(name);
		}

		private void _Action_Perform() {
			// Runs only when exactly one non-null item is selected; with no site, no selection or
			// several items the command does nothing.
			if ((_ViewSite == null) || (_SelectionContext == null) || (_SelectionContext.Count != 1) || (_SelectionContext[0] == null)) {
				return;
			}
			// The wait cursor scope wraps the wizard's construction, the modal dialog and its
			// disposal.
			using (new Dravodor.FUIS.SystemWaitCursor())
			using (Wizard form = new Wizard(_SelectionContext[0].Object))
			{
				var settingsPair = form as IPersistComponentSettings;
				if (settingsPair != null) {
					// The key is this class's full type name, so every wizard opened from here
					// shares one stored settings set. It must be set before LoadComponentSettings,
					// because the Wizard forwards the key to its own Settings object and reloads
					// under it.
					settingsPair.SettingsKey = GetType().FullName;
					settingsPair.LoadComponentSettings();
				}
				form.ShowDialog();
				if (settingsPair != null) {
					// Saved after the dialog closes whatever ShowDialog returned, so the values
					// the wizard fields hold at closing are persisted.
					settingsPair.SaveComponentSettings();
				}
			}
		}

		#region ICommandsExtension Members

		public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider) {
			if (viewContext != ViewContext.ObjectBrowser) {
				return false;
			}

			// Skontrolujte, či už používateľské rozhranie pre tento kontext bolo nainštalované
			if (_InstalledContexts.ContainsKey(viewContext)) {
				// A repeated install for the same context returns true without replacing the
				// stored fields or creating menu items again.
				return true;
			}

			_ViewSite = viewSite;
			_ActionManager = toolStripProvider.ActionManager;
			_SelectionContext = selectionContext;
			_ToolStripProvider = toolStripProvider;
			// The context is marked installed before the menu checks, so the early returns below
			// also count as installed and are not retried.
			_InstalledContexts[viewContext] = null;

			MenuStrip mainMenu = toolStripProvider.MainMenu;

			if (mainMenu == null) {
				return true;
			}

			Dravodor.FUIS.Action actionObjectDeployCommand = _FindFUISActionByName(ActionObjectDeployCommandName);

			if (actionObjectDeployCommand == null) {
				return true;
			}

			actionObjectDeployCommand.ImageTransparentColor = Color.White;

			// Created even when no menu path exists, so the context menu can still offer the
			// command when the main menu gets nothing.
			_ActionContextMenuItem = actionObjectDeployCommand.CreateToolStripMenuItem();
			if (actionObjectDeployCommand.MenuPath == null) {
				return true;
			}

			// Searches every level of the main menu by the menu path's name and takes the first
			// match as the parent menu.
			ToolStripItem[] foundMenuItems = mainMenu.Items.Find(actionObjectDeployCommand.MenuPath.Name, true);
			ToolStripMenuItem toolsMenu = foundMenuItems.Length > 0 ? (ToolStripMenuItem)foundMenuItems[0] : null;

			if (toolsMenu == null) {
				return true;
			}

			// An item already present under this name is reused instead of adding a duplicate.
			if (toolsMenu.DropDownItems.ContainsKey(ActionObjectDeployCommandName)) {
				_ActionMainMenuItem = (ToolStripMenuItem)toolsMenu.DropDownItems[ActionObjectDeployCommandName];
			} else {
				_ActionMainMenuItem = actionObjectDeployCommand.CreateToolStripMenuItem();
				// Index -1, or an index past the item count, appends. With 5 items, index 7
				// appends and index 2 inserts before the third item.
				if (actionObjectDeployCommand.MenuMergeIndex == -1 || actionObjectDeployCommand.MenuMergeIndex > toolsMenu.DropDownItems.Count) {
					toolsMenu.DropDownItems.Add(_ActionMainMenuItem);
				} else {
					toolsMenu.DropDownItems.Insert(actionObjectDeployCommand.MenuMergeIndex, _ActionMainMenuItem);
				}
			}

			return true;
		}

		public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems) {
			contextMenuItems = null;

			// Do not show items Object Deploy on context menu
			if(!MasterSettings.Default.AddDeploymentOptionToContextMenu)
			{
				// MasterSettings defaults this flag to False, so nothing reaches the context menu
				// unless the user setting is turned on.
				return false;
			}

			if (viewContext != ViewContext.ObjectBrowser) {
				return false;
			}

			// Skontrolujte, či sa stav nezmenil - ako pri prechode z inštalácie na aktualizaciu, keď položka ponuky môže byť neviditeľná alebo zakázaná a nemali by ste
			// Znova zobrazíte ponuku.
			if (_ActionContextMenuItem != null && _ActionContextMenuItem.Enabled == false) {
				// The enabled state set by the last UpdateCommands decides; a disabled item yields
				// false and no items.
				return false;
			}

			if (_ActionContextMenuItem != null) {
				contextMenuItems = new ToolStripItem[] { _ActionContextMenuItem };
			}

			// Returns true with null items when no context item was created.
			return true;
		}

		/// <summary>
		/// Umožní rozšíreniu vykonať logiku na aktualizáciu. Táto metóda sa volá vždy, keď sa mení sa výber.
		/// </summary>
		public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext) {
			// Replacing the stored selection lets a later ActionPerform act on the current
			// selection rather than the one seen at install.
			_ViewSite = viewSite;
			_SelectionContext = selectionContext;
			if (_ActionContextMenuItem != null) {
				_ActionContextMenuItem.Enabled = _IsActionEnabled(viewContext, selectionContext);
			}

			if (_ActionMainMenuItem != null) {
				_ActionMainMenuItem.Enabled = _IsActionEnabled(viewContext, selectionContext);
			}

			if (_SelectionContext != null && _SelectionContext.Count > 0) {
				ISelectedItem item = _SelectionContext[0];

				if (item != null && item.Object != null) {
					// Reads the session from the first item even when several are selected, so
					// visibility is still refreshed while the items are disabled.
					IJalmeZoSession session = ((Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)item.Object).Session;
					if (session != null) {
						// Loads only the single property tag needed, and the holder is disposed
						// right after the read.
						using (IObjectHolder settingsObject = session.OpenObject(Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings.ObjectID, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag })) {
							bool displayAdditionalTechnicalToolsInToolsMenu = false;
							IObjectPropertyHolder displayProperty = settingsObject[Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag];
							// A missing or non-existent property counts as false, so the main-menu
							// item is then hidden.
							if (displayProperty != null && displayProperty.Exists) {
								displayAdditionalTechnicalToolsInToolsMenu = displayProperty.BoolValue;
							}

							if (_ActionMainMenuItem != null) {
								_ActionMainMenuItem.Visible = displayAdditionalTechnicalToolsInToolsMenu;
							}
						}
					}
				}
			}
		}

		public void Shutdown() {
		}

		#endregion

		#region IDisposable Members

		public void Dispose() {
		}

		#endregion

		/// <summary>
		/// True only in the object browser with exactly one non-null item that has no container
		/// attribute. Two selected items, or one with a container attribute, disable the command.
		/// </summary>
		private bool _IsActionEnabled(ViewContext viewContext, ISelectionContext selectionContext) {
			if (viewContext != ViewContext.ObjectBrowser) {
				return false;
			}

			if ((selectionContext == null) || (selectionContext.Count != 1) || (selectionContext[0] == null)) {
				return false;
			}

			if (selectionContext[0].ContainerAttribute != null) {
				return false;
			}

			return true;
		}

		#region ICommandsExtension2 Members

		public void ActionPerform(string actionUniqueName) {
			// Any other action name is ignored.
			if (actionUniqueName == ActionObjectDeployCommandName) {
				_Action_Perform();
			}
		}

		#endregion
	}
}
