namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

    /// <summary>
    /// Actions of the employee selection form (<see cref="UserDepartmentInplaceForm"/>): the common
    /// form actions and "Choose selected", which hands the selected employees to the caller.
    /// </summary>
    public static class UserDepartmentInplaceFormActions
    {
        public const string ActionChooseSelectedName = "UserDepartmentInplaceForm.ActionChooseSelected";

        public static IActionInfo[] ActionInfos
        {
            get
            {
                var actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                actionInfos.Add(new ActionInfo(ActionChooseSelectedName, Resource.ActionChooseSelectedCaption,
                    Resource.ActionChooseSelectedCaption, Resource.ImageChooseSelected, -1, ToolStripItemDisplayStyle.ImageAndText,
                    true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, -1));
                return actionInfos.ToArray();
            }
        }
    }
}
