/*
 * Supplies the action list for the container selection form: the base properties-control actions
 * followed by a create-object action placed in the File menu.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Properties;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2
{
	public static class ObjectContainerSelectionForm2Actions
	{
		#region ActionInfos

		/// <summary>
		/// Every read builds a new list and array, so callers each get their own copy. The create
		/// action is always last.
		/// </summary>
		public static IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> list = new List<IActionInfo>();
				list.AddRange(BasePropertiesControlActions.ActionInfos);
				ActionInfo actionCreateObject = new ActionInfo(
					ObjectContainerSelectionForm2.ActionCreateObjectName,
					Resource.CreateNewObject,
					Resource.CreateNewDesc,
					Resources.ImageCreateNew,
					-1,
					ToolStripItemDisplayStyle.ImageAndText,
					true,
					StandardMenuNames.MenuItemFile,
					null,
					true,
					Shortcut.None,
					-1);

				list.Add(actionCreateObject);

				return list.ToArray();
			}			
		}

		#endregion				
	}
}
