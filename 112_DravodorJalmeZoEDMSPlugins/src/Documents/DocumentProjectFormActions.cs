/*
 * Builds the command list for the project document form. It starts with every DocumentForm action,
 * including create-project, and appends three more: reserved number, change owner and
 * set-destination. Their names are constants on DocumentProjectForm, so that form can match them
 * when a command runs. Each read of ActionInfos creates a new list and new action objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    public static class DocumentProjectFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                // Inheriting DocumentFormActions keeps the base card actions and create-project in
                // front of the project-specific ones.
                actionInfos.AddRange(DocumentFormActions.ActionInfos);
                // The reserved-number action uses the same caption text for both text fields and
                // shows its image together with text.
                ActionInfo actionReservedNumber = new ActionInfo(
                    // IActionInfo properties
                    DocumentProjectForm.ActionReservedNumberName,
                    Resources.ReservedNumberText,
                    Resources.ReservedNumberText,
                    Resources.image_ReservedNumber,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    // IActionCategorizedInfo properties
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    false,
                    // IActionShortcutInfo properties
                    Shortcut.None,
                    1
                    );
                ActionInfo actionChangeOwner = new ActionInfo(
                    // IActionInfo properties
                    DocumentProjectForm.ActionChangeOwnerName,
                    Resources.ChangeOwnerText,
                    Resources.ChangeOwnerText,
                    Resources.image_transfer,
                    20,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    // IActionCategorizedInfo properties
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    // IActionShortcutInfo properties
                    Shortcut.None,
                    2
                    );
                // Unlike the other two actions, the set-destination action uses different
                // resources for its caption and its text, and shows only its image.
                ActionInfo actionSetDestinationKancelariya = new ActionInfo(
                    // IActionInfo properties
                    DocumentProjectForm.ActionSetDestinationKancelariaName,
                    Resources.SetDestinationKancelariaCaption,
                    Resources.SetDestinationKancelariaText,
                    Resources.image_SetProj_Kancel,
                    21,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    // IActionCategorizedInfo properties
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    // IActionShortcutInfo properties
                    Shortcut.None,
                    3
                    );
                // Added in this order after the inherited actions.
                actionInfos.Add(actionReservedNumber);
                actionInfos.Add(actionChangeOwner);
                actionInfos.Add(actionSetDestinationKancelariya);
                return actionInfos.ToArray();
            }
        }
    }
}
