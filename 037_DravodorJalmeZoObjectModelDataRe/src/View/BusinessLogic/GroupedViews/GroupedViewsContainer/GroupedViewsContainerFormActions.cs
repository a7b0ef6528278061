/*
 * Builds the action list for the grouped-views container form. The base properties control actions
 * come first. Three entries follow in order: create a new grouping, delete a report and show the
 * container.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
	public static class GroupedViewsContainerFormActions
	{
		public static Plugins.Commands.IActionInfo[] ActionInfos
		{
			get
			{
				// A new list and array are built on every read of the property, so each caller
				// gets its own array.
				List<Plugins.Commands.IActionInfo> actionInfos = new List<Plugins.Commands.IActionInfo>();

				actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

				Plugins.Commands.ActionInfo actionCreateNew = new Plugins.Commands.ActionInfo(
					GroupedViewsContainerForm.ActionCreateNewReportName, Resource.CreateNewGrouping,
					Resource.CreateNewGrouping, Resource.CreateNew,
					-1, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
					true, Plugins.StandardMenuNames.MenuItemFile, null, true,
					System.Windows.Forms.Shortcut.None, 1);

				actionInfos.Add(actionCreateNew);

				Plugins.Commands.ActionInfo actionDeleteReport = new Plugins.Commands.ActionInfo(
					GroupedViewsContainerForm.ActionDeleteReportName, Resource.DeleteText,
					Resource.DeleteDesc, Resource.DeleteReportImage,
					-1, ToolStripItemDisplayStyle.Image, true, Plugins.StandardMenuNames.MenuItemFile,
					null, true, Shortcut.None, 2);
				actionInfos.Add(actionDeleteReport);

				// Unlike the two entries before it, this one is given the View menu name and
				// passes null where they pass an image resource.
				Plugins.Commands.ActionInfo actionShowContainer = new Plugins.Commands.ActionInfo(
				   GroupedViewsContainerForm.ActionShowContainerName, Resource.ShowContainerMenuItemText,
				   Resource.ShowContainerMenuItemText, null, -1,
				   System.Windows.Forms.ToolStripItemDisplayStyle.Text, false,
				   Plugins.StandardMenuNames.MenuItemView, null, false,
				   System.Windows.Forms.Shortcut.None, -1);
				actionInfos.Add(actionShowContainer);

				return actionInfos.ToArray();
			}
		}
	}

}
