using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.Role
{
    /// <summary>
    /// Actions of the department role page: the base page actions and the update of the
    /// department's folders from its template.
    /// </summary>
    public static class RolePropertyControlActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                actionInfos.Add(new ActionInfo(
                    RolePropertyControl.ActionUpdateFolderName,
                    Resources.UpdateDepartment,
                    Resources.UpdateDepartment, Resources.ImageUpdate,
                    -1, ToolStripItemDisplayStyle.Image,
                    /*requiresWritableObject*/false,
                    StandardMenuNames.MenuItemFile,
                    null, true, Shortcut.None, -1));
                return actionInfos.ToArray();
            }
        }
    }
}
