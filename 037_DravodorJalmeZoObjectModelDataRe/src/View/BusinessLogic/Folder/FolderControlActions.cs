/*
 * Builds the menu action list for folder controls. It starts from the base property-control
 * actions and appends two File-menu entries, one for each folder deploy action. Every read of
 * ActionInfos builds a new array, so callers may change it freely.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    /// <summary>
    /// Информация для описания контроллов типа <see cref="FolderControl"/>.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public static class FolderControlActions
    {
        /// <summary>
        /// Информация для встраивания элементов в меню документа.
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();
                // The base actions are added first, so they come before the folder entries in the
                // returned order.
                result.AddRange(BasePropertiesControlActions.ActionInfos);
                // Bound to ActionFolderDeployWizardName, with IssuingCopyFolderText as both text
                // and tooltip. It shows an image and text, uses no shortcut and has no explicit
                // position (-1).
                ActionInfo deployLink = new ActionInfo(FolderControl.ActionFolderDeployWizardName,
                    Resource.IssuingCopyFolderText, Resource.IssuingCopyFolderText,
                    Resource.folders, -1, ToolStripItemDisplayStyle.ImageAndText,
                    true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1);
                result.Add(deployLink);
                // Bound to ActionFolderDeployLinkName, with IssuingLinkFolderText as text and
                // tooltip and the folder_up image.
                ActionInfo deployCopy = new ActionInfo(FolderControl.ActionFolderDeployLinkName,
                    Resource.IssuingLinkFolderText, Resource.IssuingLinkFolderText,
                    Resource.folder_up, -1, ToolStripItemDisplayStyle.ImageAndText,
                    true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1);
                result.Add(deployCopy);

                return result.ToArray();
            }
        }
    }
}
