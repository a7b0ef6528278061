/*
 * Plugs the field-type conversion wizard into the host's command framework. InstallCommands runs
 * once per view context, finds the action registered under ActionConvertingName through the
 * provider's action manager, and places its menu item under the menu named by that action's path,
 * reusing an item already keyed by that name. UpdateCommands enables the item only while the
 * selection has a non-null first object, and stores that selection. ActionPerform then opens the
 * wizard modally on the selection stored by the last enabling update.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.DatabaseValidator.Plugin.WizardConvertingDifferentTypesOfFields;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.CommandExtension
{
	/// <summary>
	/// Adds the field type conversion wizard to the Tools menu of the object browser. Unlike the
	/// validator command, its visibility does not depend on the technical tools setting.
	/// </summary>
	public class ConvertingDifferentTypesOfFieldsCommandExtension : ICommandsExtension2
	{
		/// <summary>
		/// One string serves as the action lookup name, the menu item key and the ActionPerform
		/// dispatch value; the info class registers its action under the same value.
		/// </summary>
		public static string ActionConvertingName = "ActionConverting";

		/// <summary>
		/// Selection stored by UpdateCommands whenever it has a usable first object and handed to
		/// the wizard; it stays null until such an update happens.
		/// </summary>
		ISelectionContext _Context;
		IViewSite _ViewSite;
		IJalmeZoSession _JalmeZoSession;
		ToolStripMenuItem _ActionConverting;
		IActionManager _ActionManager;
		/// <summary>
		/// Records the view contexts already handled; only the keys matter, and every value stored
		/// is null.
		/// </summary>
		Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

		public ConvertingDifferentTypesOfFieldsCommandExtension()
		{
		}

		void _ActionConverting_Perform()
		{
			// The wizard is disposed once its modal dialog closes, and it receives whatever
			// selection the most recent enabling UpdateCommands call stored.
			using (WizardConvertingDifferentTypesOfFields.WizardConvertingDifferentTypesOfFields wizard = new WizardConvertingDifferentTypesOfFields.WizardConvertingDifferentTypesOfFields(_Context))
				wizard.ShowDialog();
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
			// The context is marked installed before any of the early returns below, so a missing
			// menu, action or target item is not looked up again on later calls for this context.
			_InstalledContexts[viewContext] = null;

			_ViewSite = viewSite;
			_ActionManager = toolStripProvider.ActionManager;

			// An empty selection leaves the session unset; a first object that is not an
			// ISessionHolder makes the cast throw.
			if (selectionContext.Count != 0)
				if (selectionContext[0].Object != null)
					_JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;

			MenuStrip mainMenu = toolStripProvider.MainMenu;
			if (mainMenu == null)
				return true;

			Dravodor.FUIS.Action checkAction = _FindFUISActionByName(ActionConvertingName);
			if (checkAction == null || checkAction.MenuPath == null)
				return true;

			// Searches every level of the main menu for the item named by the action's menu path;
			// only the first match is used, and it must be a ToolStripMenuItem.
			ToolStripItem[] found = mainMenu.Items.Find(checkAction.MenuPath.Name, true);
			ToolStripMenuItem toolsMenuItem = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;
			if (toolsMenuItem == null)
				return true;

			// If the menu already holds an item with this key, that item is adopted rather than
			// adding a second one.
			if (!toolsMenuItem.DropDownItems.ContainsKey(ActionConvertingName))
			{
				_ActionConverting = checkAction.CreateToolStripMenuItem();

				// A merge index of -1 or one past the current item count appends; any other index
				// inserts there. With 5 items, index 2 puts the command third, index 5 puts it
				// last, and index 7 appends.
				if (checkAction.MenuMergeIndex == -1 || checkAction.MenuMergeIndex > toolsMenuItem.DropDownItems.Count)
					toolsMenuItem.DropDownItems.Add(_ActionConverting);
				else
					toolsMenuItem.DropDownItems.Insert(checkAction.MenuMergeIndex, _ActionConverting);
			}
			else
			{
				_ActionConverting = (ToolStripMenuItem)toolsMenuItem.DropDownItems[ActionConvertingName];
			}

			return true;
		}

		Dravodor.FUIS.Action _FindFUISActionByName(string name)
		{
			if (_ActionManager == null)
				return null;

			return _ActionManager.FindFUISAction(name);
		}

		/// <summary>
		/// Contributes no context menu items for any view.
		/// </summary>
		public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
		{
			contextMenuItems = null;
			return false;
		}

		public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
		{
			// The checks short-circuit in order, so a null or empty selection disables the item
			// without indexing into it; in that branch the stored selection is kept, not cleared.
			if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null || selectionContext[0].Object == null)
			{
				if (_ActionConverting != null)
					_ActionConverting.Enabled = false;
			}
			else
			{
				_Context = selectionContext;
				if (_ActionConverting != null)
					_ActionConverting.Enabled = true;
			}
		}

		public void Shutdown()
		{
		}

		public void Dispose()
		{
		}

		#endregion ICommandsExtension Members

		#region ICommandsExtension2 Members

		public void ActionPerform(string actionUniqueName)
		{
			// Any other action name is ignored.
			if (actionUniqueName == ActionConvertingName)
				_ActionConverting_Perform();
		}

		#endregion ICommandsExtension2 Members
	}
}
