/*
 * Builds the action descriptors for the dictionary document form. It starts from the base
 * properties control actions and appends two entries: one for removing the document and one for
 * showing all parents. Both entries pass the file menu name and Shortcut.None. A new list and a
 * new array are built on every read of the property, so callers never share an array.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary
{
    public static class DictionaryDocumentFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // The base actions go in first, so they come before the two form-specific entries
                // in the returned array.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                // The form's action name constant identifies this entry, and the resource string
                // fills both text arguments.
                ActionInfo removeDocumentInfo = new ActionInfo(
                    DictionaryDocumentForm.ActionDeleteDocumentName, 
                     JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.Resource.RemoveDocumentFromSystem,
                     JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.Resource.RemoveDocumentFromSystem, JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.Resource.imageDeleteDocument,
                     -1, ToolStripItemDisplayStyle.ImageAndText, false,
                     JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 2);

                actionInfos.Add(removeDocumentInfo);

                ActionInfo showAllParentsInfo = new ActionInfo(
                    DictionaryDocumentForm.ActionShowAllParentsName, JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.ShowParentsText,
                     JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.ShowParentsText, JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.image_find,
                     -1, ToolStripItemDisplayStyle.ImageAndText, false,
                     JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 3);

                actionInfos.Add(showAllParentsInfo);

                // ToArray copies the list, so changing the returned array does not affect later
                // reads.
                return actionInfos.ToArray();
            }
        }
    }
}
