/*
 * Builds a new array of action descriptions on each read: the base control's actions followed by
 * the unlock action, placed in the File menu and shown as image and text with no shortcut.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.LockedObjects
{
    public static class LockedObjectsFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                // The name must equal LockedObjectsForm.ActionUnlockName, since the form finds and
                // handles the action by that name.
                ActionInfo actionUnlock =
                    new ActionInfo(LockedObjectsForm.ActionUnlockName, Resources.ActionUnlockText, Resources.ActionUnlockDesc,
                    Resources.Unlock, -1, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile,
                    null, true, Shortcut.None, -1);
                actionInfos.Add(actionUnlock);

                return actionInfos.ToArray(); ;
            }
        }
    }
}
