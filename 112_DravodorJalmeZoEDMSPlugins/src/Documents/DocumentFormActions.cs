/*
 * Builds the command list for the document card form. It takes the standard document-card actions
 * and adds a create-project action named by ActionNames.ActionCreateProject. DocumentForm looks up
 * that name to show, enable and run the command. Each read of ActionInfos returns a new array.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    public static class DocumentFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                // The standard card actions come first, so the create-project action is appended
                // after them.
                actionInfos.AddRange(ObjectModel.DataRepresentation.View.DocumentCard.DocumentCardInplaceFormActions.ActionInfos);
                ActionInfo actionCreateProject = new ActionInfo(
                    // IActionInfo properties
                    ActionNames.ActionCreateProject,
                    Resources.ActionCreateProjectCaption,
                    Resources.ActionCreateProjectCaption,
                    Resources.image_CreateProject,
                    -1,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    // IActionCategorizedInfo properties
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    // IActionShortcutInfo properties
                    Shortcut.None,
                    2
                    );

                actionInfos.Add(actionCreateProject);

                return actionInfos.ToArray();
            }
        }
    }
}
