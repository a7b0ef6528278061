/*
 * Builds the action list for the task manager inplace form: the base property control actions
 * followed by one check-now action tied to the StandardMenuNames.MenuItemFile menu name and shown
 * as an image only. Each read builds a fresh array, so changing a returned array does not carry
 * into later reads.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.TaskManager;
using ActionInfo = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo;
using IActionInfo = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.TaskManager
{
    public static class TaskManagerInplaseFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> results;
                results = new List<IActionInfo>();

                results.AddRange(BasePropertiesControlActions.ActionInfos);

                // The local is named actionExport, but the action carries
                // TaskManagerInplaseForm.ActionChekNowName, and the same description resource is
                // passed twice in a row.
                ActionInfo actionExport = new ActionInfo
                (
                    TaskManagerInplaseForm.ActionChekNowName,
                    Resource.ActionChekNowDescription,
                    Resource.ActionChekNowDescription,
                    Resource.document_notebook_Chek,
                    -1,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    -1);

                // The check-now action goes last, after all base actions.
                results.Add(actionExport);

                return results.ToArray();
            }
        }
    }
}
