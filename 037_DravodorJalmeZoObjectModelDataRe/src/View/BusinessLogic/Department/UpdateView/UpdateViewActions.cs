namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.UpdateView
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

    /// <summary>
    /// Actions of <see cref="UpdateView"/>: the common form actions and "update department views".
    /// </summary>
    public static class UpdateViewActions
    {
        public const string ActionUpdateViewsName = "UpdateView.ActionUpdateViews";

        public static IActionInfo[] ActionInfos
        {
            get
            {
                var actionInfos = new List<IActionInfo>(BasePropertiesControlActions.ActionInfos);
                actionInfos.Add(new ActionInfo(ActionUpdateViewsName, Resources.ActionUpdateViewsText,
                    Resources.ActionUpdateViewsDescription, null, -1, ToolStripItemDisplayStyle.Text,
                    true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, -1));
                return actionInfos.ToArray();
            }
        }
    }
}
