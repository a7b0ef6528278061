/*
 * Builds the action list for MailCopyTriggerForm: the base properties actions, then Add and Delete
 * entries. Their names are the form's ActionAddEventsSourceName and ActionDeleteEventsSourceName,
 * so ActionPerform can route them. A new list is built on each read of ActionInfos.
 */
using System.Linq;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger
{
    public static class MailCopyTriggerFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();

                result.AddRange(BasePropertiesControlActions.ActionInfos);

                // Only the name, text, description and image differ between the two entries. Both
                // show as images in the File menu with Shortcut.None.
                ActionInfo addEventsSource = new ActionInfo(
                    MailCopyTriggerForm.ActionAddEventsSourceName,
                    Resources.AddText,
                    Resources.AddDesc,
                    Resources.AddImage,
                    -1,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                result.Add(addEventsSource);

                ActionInfo deleteEventsSource = new ActionInfo(
                    MailCopyTriggerForm.ActionDeleteEventsSourceName,
                    Resources.DeleteText,
                    Resources.DeleteDesc,
                    Resources.DeleteImage,
                    -1,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                result.Add(deleteEventsSource);

                // A new array on each access, so callers can change it without affecting later
                // reads.
                return result.ToArray();
            }
        }
    }
}
