/*
 * Builds the action list for the group properties page: the base page's actions first, then an add
 * action and a delete action. A new list and array are built on every get, so callers never share
 * one array.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Groups;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Groups
{
	public static class GroupPropertiesControlActions
	{
		public static IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> actionList = new List<IActionInfo>();
				// Base actions go first, so they come before add and delete in the returned array.
				actionList.AddRange(BasePropertiesControlActions.ActionInfos);

				// The add and delete entries differ only in name, text, description, image and the
				// final argument (1 versus 2).
				ActionInfo actionAdd = new ActionInfo(GroupPropertiesControl.ActionAddName, Resource.ActionAddText, Resource.ActionAddDescription, Resource.ImageAdd, -1, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 1);
				actionList.Add(actionAdd);

				ActionInfo actionDelete = new ActionInfo(GroupPropertiesControl.ActionDeleteName, Resource.ActionDeleteText, Resource.ActionDeleteDescription, Resource.ImageDelete, -1, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 2);
				actionList.Add(actionDelete);

				return actionList.ToArray();
			}
		}
	}
}
