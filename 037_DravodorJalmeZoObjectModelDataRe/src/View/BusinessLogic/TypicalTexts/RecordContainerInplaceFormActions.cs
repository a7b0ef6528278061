/*
 * Builds the toolbar and menu actions for a record container's in-place form. The base
 * property-control actions come first, followed by Add, Edit and Delete, each under the File menu
 * and shown as image plus text. A new list, array and set of ActionInfo objects are built on every
 * read, so a caller can change the returned array without affecting later reads.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts
{
    public static class RecordContainerInplaceFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actions = new List<IActionInfo>();
                // Adding the base actions first keeps them ahead of the record actions in the
                // returned order.
                actions.AddRange(BasePropertiesControlActions.ActionInfos);
                

                // The Add, Edit and Delete entries differ only in name, text, image and the two
                // numeric arguments, which rise together: 10, 11, 12 and 1, 2, 3.
                ActionInfo actionAdd = new ActionInfo(ActionNames.ActionAdd, Resources.ActionAdd_Text, Resource.ActionAdd_Description,
                                                      Resources.image_Document_Add, 10, ToolStripItemDisplayStyle.ImageAndText, true,
                                                      StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 1);
                actions.Add(actionAdd);
                ActionInfo actionEdit = new ActionInfo(ActionNames.ActionEdit, Resources.ActionEdit_Text, Resource.ActionEdit_Description,
                                                      Resources.image_Document_Edit, 11, ToolStripItemDisplayStyle.ImageAndText, true,
                                                      StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 2);
                actions.Add(actionEdit);

                ActionInfo actionDelete = new ActionInfo(ActionNames.ActionDelete, Resources.ActionDelete_Text, Resource.ActionDelete_Description,
                                                        Resources.image_Document_Delete, 12, ToolStripItemDisplayStyle.ImageAndText, true,
                                                        StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 3);
                actions.Add(actionDelete);
                return actions.ToArray();

            }
        }
    }
}
