/*
 * Builds the command list for the report form on every read: the standard actions of the base
 * properties control come first, followed by four report actions in a fixed order (select folders,
 * select assigned types, select employees, generate report). Each action is keyed by a name
 * constant from CBaseReportForm, and the form's ActionPerform matches incoming names against the
 * same constants to dispatch. So renaming a constant on one side breaks the link on both. Because
 * a new list and array are built each time, callers can modify the result without affecting later
 * reads.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	public static class BaseReportFormActions
	{
		public static IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> actions = new List<IActionInfo>();
				// Base actions go first so the report actions are appended after them and do not
				// replace them.
				actions.AddRange(BasePropertiesControlActions.ActionInfos);

				// The four report entries differ only in name, description, image and their two
				// numeric arguments. All are placed in the File menu with image-and-text display
				// and no shortcut, and each passes its description for both text arguments.
				ActionInfo actionPerformSelectFolders = new ActionInfo(CBaseReportForm.ActionSelectFoldersName, Resource.ActionSelectFoldera_Description, Resource.ActionSelectFoldera_Description, Resource.image_SelectFolder, 20, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, false, System.Windows.Forms.Shortcut.None, 1);
				actions.Add(actionPerformSelectFolders);

				ActionInfo actionPerformSelectAssignedTypes = new ActionInfo(CBaseReportForm.ActionSelectAssignedTypesName, Resource.ActionAssignedTypes_Description, Resource.ActionAssignedTypes_Description, Resource.image_DocumentCheck, 21, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, false, System.Windows.Forms.Shortcut.None, 2);
				actions.Add(actionPerformSelectAssignedTypes);

				ActionInfo actionPerformSelectEmployees = new ActionInfo(CBaseReportForm.ActionSelectEmployeesName, Resource.ActionSelectEmployees_Description, Resource.ActionSelectEmployees_Description, Resource.image_UsersPreferences, 22, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, false, System.Windows.Forms.Shortcut.None, 3);
				actions.Add(actionPerformSelectEmployees);

				ActionInfo actionPerformGenerateReport = new ActionInfo(CBaseReportForm.ActionGenerateReportName, Resource.ActionGenerateReport_Description, Resource.ActionGenerateReport_Description, ReportOnControl.Resource.document_gear, 23, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, false, System.Windows.Forms.Shortcut.None, 4);
				actions.Add(actionPerformGenerateReport);

				return actions.ToArray();
			}
		}
	}
}
