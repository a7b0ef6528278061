/*
 * Builds a FUIS Action from an IActionInfo by copying its display properties and turning its menu
 * path key into a localized menu caption. The caller's hiddenInToolBar flag can override the
 * descriptor's toolbar visibility.
 */
using Dravodor.FUIS;
using System;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Action = Dravodor.FUIS.Action;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	public static class ActionCreator
	{
		/// <summary>
		/// Создаёт действие-команду в соответствии с описанием внутренней команды
		/// </summary>
		/// <param name="actionInfo">Параметры команды</param>
		/// <returns>Действие</returns>
		public static Action CreateActionByActionInfo( IActionInfo actionInfo, bool hiddenInToolBar )
		{
			Action action = null;
			action = new Action();
			action.Name = actionInfo.Name;
			action.Text = actionInfo.Text;
			action.Description = actionInfo.Description;
			action.Image = actionInfo.Image;
			// -1 marks an unset merge index, so in that case the Action keeps its own default.
			if ( actionInfo.MergeIndex != -1 )
			{
				action.MergeIndex = actionInfo.MergeIndex;
			}
			action.DisplayStyle = actionInfo.DisplayStyle;

			// Passing true forces the action off the toolbar, whatever the descriptor says.
			if ( hiddenInToolBar )
			{
				action.VisibleInToolbar = false;
			}
			else
			{
				action.VisibleInToolbar = actionInfo.VisibleInToolbar;
			}

			action.Shortcut = actionInfo.ActionShortcut;
			// A null path hides the whole action. An unrecognized key only leaves MenuPath unset.
			if ( actionInfo.ActionMenuPath != null )
			{
				string sText = System.String.Empty;

				// Only these seven keys have captions. For example, "Reports" leaves sText empty,
				// so no MenuPath is assigned but the action stays visible.
				switch ( actionInfo.ActionMenuPath ) {
				case "Actions":
					sText = Resource.MenuItemActions;
					break;
				case "MenuItemFile":
					sText = Resource.MenuItemFile;
					break;
				case "MenuItemEdit":
					sText = Resource.MenuItemEdit;
					break;
				case "MenuItemTools":
					sText = Resource.MenuItemTools;
					break;
				case "MenuItemHelp":
					sText = Resource.MenuItemHelp;
					break;
				case "MenuItemView":
					sText = Resource.MenuItemView;
					break;
				case "CryptoActions":
					sText = Resource.EncryptionAndSignatureMenu;
					break;
				}

				if ( string.IsNullOrEmpty( sText ) == false )
				{
					ActionMenuPath path = new ActionMenuPath( actionInfo.ActionMenuPath, sText, 1, null );
					action.MenuPath = path;
				}
			}

			else
				action.Visible = false;
			// Unlike MergeIndex, this is copied even when it is -1.
			action.MenuMergeIndex = actionInfo.MenuMergeIndex;
			return action;
		}
	}
}
