/*
 * Builds the action list for the task inplace form: the base property control actions followed by
 * one run-now action tied to the StandardMenuNames.MenuItemFile menu name. Each read builds a new
 * list and array, so changing a returned array does not affect later reads.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.TaskManager;
using ActionInfo = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo;
using IActionInfo = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.TaskManager
{
    public static class TaskInplaceFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> results;
                results = new List<IActionInfo>();

                results.AddRange(BasePropertiesControlActions.ActionInfos);

                // The action's name comes from TaskInplaceForm.ActionRunNowName, and it is shown
                // with both image and text.
                ActionInfo actionRunNow = new ActionInfo
                (
                    TaskInplaceForm.ActionRunNowName,
                    Resource.ActionRunNowText,
                    Resource.Desc,
                    Resource.ImageRunNow,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    -1);

                // The run-now action goes last, after all base actions.
                results.Add(actionRunNow);

                return results.ToArray();
            }
        }
    }
}
