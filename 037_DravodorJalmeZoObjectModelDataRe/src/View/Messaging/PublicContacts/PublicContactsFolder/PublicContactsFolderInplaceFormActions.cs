/*
 * Builds the action list for the public contacts folder page: the base properties-page actions
 * followed by Add and Remove. Both new actions sit under the File menu, show image and text, and
 * have no shortcut. A new list is built on each read, so every caller gets a fresh array.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.PublicContacts.PublicContactsFolder
{
    public static class PublicContactsFolderInplaceFormActions
    {
        #region Properties

        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();
                result.AddRange(BasePropertiesControlActions.ActionInfos);

                // Add is matched by this unique name in the form's ActionPerform, which then runs
                // the add routine.
                ActionInfo actionAdd = new ActionInfo(
                    Actions.PublicContactsFolderInplaceForm.ActionAdd,
                    Resources.ActionAddText, 
                    Resources.ActionAddDesc,
                    Resources.ImageAdd,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    1);

                result.Add(actionAdd);

                // Remove uses the name that UpdateActionsButtons looks up to enable this action
                // only while list items are selected.
                ActionInfo actionRemove = new ActionInfo(
                    Actions.PublicContactsFolderInplaceForm.ActionRemove,
                    Resources.ActionRemoveText,
                    Resources.ActionRemoveDesc,
                    Resources.ImageDelete,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    2);

                result.Add(actionRemove);

                return result.ToArray();
            }
        }

        #endregion
    }
}
