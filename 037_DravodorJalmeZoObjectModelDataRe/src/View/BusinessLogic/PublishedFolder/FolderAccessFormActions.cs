using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder
{
    /// <summary>
    /// Define and handle user actions for <see cref="FolderAccessForm"/>.
    /// </summary>
    public static class FolderAccessFormActions
    {
        /// <summary>
        /// Gets info about actions, which are defined on the form.
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                // A new list is built on every read, so each caller gets its own array.
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // The base property actions come first, so the folder action always follows them
                // in the result.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                ActionInfo _AssignFolderForAccess;
                // Placed in the File menu with no shortcut, enabled from the start. Priority 5 and
                // group 1 are passed through unchanged.
                _AssignFolderForAccess = new ActionInfo(
                    FolderAccessForm.UniqueFolderNameForSharingActionName, // Name
                    Resources.AssignFolderForAccessAction, // Description
                    Resources.AssignFolderForAccessAction, // Context info
                    Resources.folder_into, // Image
                    5, // Priority
                    ToolStripItemDisplayStyle.ImageAndText, // Display style
                    true, // Is enabled
                    StandardMenuNames.MenuItemFile, // Menu name
                    null, // Childs
                    false, // Is separator
                    Shortcut.None, // Shortcut
                    1 // Group
                    );

                actionInfos.Add(_AssignFolderForAccess);

                return actionInfos.ToArray();
            }
        }
    }
}
