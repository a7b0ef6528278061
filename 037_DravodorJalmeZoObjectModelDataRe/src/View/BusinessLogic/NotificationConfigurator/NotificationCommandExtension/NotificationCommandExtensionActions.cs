/*
 * Describes the single notification toggle action that NotificationCommandExtension looks up by
 * name, with its button text, folder image, image-only display style and the File menu name among
 * its settings. Each read of ActionInfos builds a new one-element array.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator.NotificationCommandExtension;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator.NotificationCommandExtension
{
    public static class NotificationCommandExtensionActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                var arrActions = new List<IActionInfo>();
                // The first argument is the same constant the extension passes to FindFUISAction
                // and matches in ActionPerform, so renaming one side breaks the link.
                var actionRequest = new ActionInfo(NotificationCommandExtension.ActionNotificationFolderName, Resource.NotificationButtonName,
                                                         Resource.NotificationButtonName, global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator.Resource.folder_time,
                                                         -1, ToolStripItemDisplayStyle.Image, true,
                                                         StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 10);
                arrActions.Add(actionRequest);
                return arrActions.ToArray();
            }
        }
    }
}
