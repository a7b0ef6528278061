/*
 * Builds the actions offered for the root element of the distribution list page. The shared
 * base-properties actions come first, followed by one action for adding a member and one for
 * removing a member. The getter creates a new list and array on every read, so changing a returned
 * array does not affect later reads.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.Data;

    public static class DistributionListActions
    {
        /// <summary>
        /// Информации о действиях для корневого элемента страницы выбора адресатов.
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // The base actions are added first, so they come before the two member actions in
                // the result.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

              
                // The add-member action is bound to the Insert key and is shown with both its icon
                // and its text.
                ActionInfo actionAddFellow = new ActionInfo(
                  DistributionList.ActionAddMemberName,
                  Resource.AddingBottonText,
                  Resource.AddingBottonDescription,
                  Resource.Contact_user_add_16,
                  -1,
                  ToolStripItemDisplayStyle.ImageAndText,
                  true,
                  StandardMenuNames.MenuItemFile,
                  null,
                  true,
                  Shortcut.Ins,
                  1);
                actionInfos.Add(actionAddFellow);


                // The remove-member action mirrors the add action but uses the Delete key and its
                // own text, description and icon.
                ActionInfo actionDeleteFellow = new ActionInfo(
                  DistributionList.ActionDeleteMemberName,
                  Resource.DeletingBottonText,
                  Resource.DeletingBottonDescription,
                  Resource.Contact_user_delete_16,
                  -1,
                  ToolStripItemDisplayStyle.ImageAndText,
                  true,
                  StandardMenuNames.MenuItemFile,
                  null,
                  true,
                  Shortcut.Del,
                  2);
                actionInfos.Add(actionDeleteFellow);
                return actionInfos.ToArray();
            }
        }
    }
}
