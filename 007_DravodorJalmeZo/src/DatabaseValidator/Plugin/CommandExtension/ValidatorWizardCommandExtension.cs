/*
 * Plugs the database validator wizard into the host's command framework and also controls whether
 * its menu item is shown. InstallCommands runs once per view context, keeps the view site, the
 * action manager and the session taken from the first selected object, and places the menu item.
 * UpdateCommands enables the item for a usable selection, stores that selection and, when a
 * session is known, reads a server setting that decides the item's visibility. ActionPerform opens
 * the wizard with the stored selection and the validators registered for the session.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.CommandExtension
{
	/// <summary>
	/// Adds the database validator command to the Tools menu of the object browser.
	/// </summary>
	public class ValidatorWizardCommandExtension : ICommandsExtension2
	{
		/// <summary>
		/// Used to find the action, to key the menu item and to dispatch ActionPerform;
		/// ValidatorWizardCommandExtensionInfo registers its action under this same value.
		/// </summary>
		public static string ActionCheckName = "Validator";

		ISelectionContext _Context;
		ToolStripMenuItem _ActionCheck;
		IViewSite _ViewSite;
		/// <summary>
		/// Only InstallCommands sets this; if the selection was empty at that moment it stays null,
		/// and UpdateCommands then skips the visibility setting.
		/// </summary>
		IJalmeZoSession _JalmeZoSession;
		IActionManager _ActionManager;
		Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

		public ValidatorWizardCommandExtension()
		{
		}

		void _ActionCheck_Perform()
		{
			// The wait cursor spans building the validator list and the wizard and lasts until the
			// dialog closes, because ShowDialog runs inside this block.
			using (new SystemWaitCursor())
			{
				using (Form settingForm = new Wizard.ValidatorWizard(_Context, new RegisteredValidators(_JalmeZoSession).ValidatorsList))
				{
					settingForm.StartPosition = FormStartPosition.CenterParent;
					// The host form owns the wizard only when the view site's context form is an
					// IWindowForm; otherwise no owner is passed.
					settingForm.ShowDialog(_ViewSite.ContextForm is IWindowForm ? ((IWindowForm)_ViewSite.ContextForm).Form : null);
				}
			}
		}

		#region ICommandsExtension Members

		/// <summary>
		/// Only the object browser is handled. A repeat call for an installed context returns
		/// true without touching the menu.
		/// </summary>
		public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
		{
			if (viewContext != ViewContext.ObjectBrowser)
				return false;
			if (_InstalledContexts.ContainsKey(viewContext))
				return true;
			// Marked installed before the lookups below, so a missing menu, action or target item
			// is not retried for this context.
			_InstalledContexts[viewContext] = null;

			_ViewSite = viewSite;
			_ActionManager = toolStripProvider.ActionManager;

			// This is the only place the session is captured; a first object that is not an
			// ISessionHolder makes the cast throw.
			if (selectionContext.Count != 0)
				if (selectionContext[0].Object != null)
					_JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;

			MenuStrip mainMenu = toolStripProvider.MainMenu;
			if (mainMenu == null)
				return true;

			Dravodor.FUIS.Action checkAction = _FindFUISActionByName(ActionCheckName);
			if (checkAction == null || checkAction.MenuPath == null)
				return true;

			ToolStripItem[] found = mainMenu.Items.Find(checkAction.MenuPath.Name, true);
			ToolStripMenuItem toolsMenuItem = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;
			if (toolsMenuItem == null)
				return true;

			if (!toolsMenuItem.DropDownItems.ContainsKey(ActionCheckName))
			{
				_ActionCheck = checkAction.CreateToolStripMenuItem();

				// A merge index of -1 or one past the current item count appends; any other index
				// inserts at that position, so with 5 items index 2 places the command third.
				if (checkAction.MenuMergeIndex == -1 || checkAction.MenuMergeIndex > toolsMenuItem.DropDownItems.Count)
					toolsMenuItem.DropDownItems.Add(_ActionCheck);
				else
					toolsMenuItem.DropDownItems.Insert(checkAction.MenuMergeIndex, _ActionCheck);
			}
			else
			{
				_ActionCheck = (ToolStripMenuItem)toolsMenuItem.DropDownItems[ActionCheckName];
			}

			return true;
		}

		public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
		{
			contextMenuItems = null;
			return false;
		}

		public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
		{
			// Short-circuits so a null or empty selection disables the item without indexing it;
			// the previously stored selection is kept.
			if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null || selectionContext[0].Object == null)
			{
				if (_ActionCheck != null)
					_ActionCheck.Enabled = false;
			}
			else
			{
				_Context = selectionContext;
				if (_ActionCheck != null)
					_ActionCheck.Enabled = true;
			}

			// Runs on every update, opening the server settings object with only the one attribute
			// requested and disposing it afterwards. The item is hidden unless that property
			// exists and is true, so a missing setting also hides it.
			if (_JalmeZoSession != null)
			{
				using (var settings = _JalmeZoSession.OpenObject(ApplicationServer.ServerSettings.Schema.Settings.ObjectID,
					new[] { ApplicationServer.ServerSettings.Schema.Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag }))
				{
					bool displayAdditionalTools = false;
					var prop = settings[ApplicationServer.ServerSettings.Schema.Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag];
					if (prop != null && prop.Exists)
						displayAdditionalTools = prop.BoolValue;
					if (_ActionCheck != null)
						_ActionCheck.Visible = displayAdditionalTools;
				}
			}
		}

		public void Shutdown()
		{
		}

		public void Dispose()
		{
		}

		#endregion ICommandsExtension Members

		Dravodor.FUIS.Action _FindFUISActionByName(string name)
		{
			if (_ActionManager == null)
				return null;

			return _ActionManager.FindFUISAction(name);
		}

		#region ICommandsExtension2 Members

		public void ActionPerform(string actionUniqueName)
		{
			if (actionUniqueName == ActionCheckName)
				_ActionCheck_Perform();
		}

		#endregion ICommandsExtension2 Members
	}
}
