/*
 * Builds the action lists for two user-editing controls. Each getter starts from the shared base
 * property actions and appends its control's own actions, so base actions always come first. Every
 * read creates new ActionInfo objects and a new array.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users
{
  public static class UserMembershipInGroupsControlActions
  {
    public static IActionInfo[] ActionInfos 
    { 
      get
      { 
        List<IActionInfo> actionInfos = new List<IActionInfo>();

        // Base actions go in first, so the group actions follow them in the returned order.
        actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

        // The same resource string fills both text arguments; the action sits under the File menu
        // with no shortcut.
        ActionInfo addToGroup = new ActionInfo(UserMembershipInGroupsControl.ActionAddToGroupName, Resource.AddGroupToUser, Resource.AddGroupToUser, Resource.usersGroup_add, -1
          , ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1);

        actionInfos.Add(addToGroup);

        // Built like the add action, with its own name, text and image.
        ActionInfo removeFromGroup = new ActionInfo(UserMembershipInGroupsControl.ActionRemoveFromGroupName, Resource.RemoveGroupFromUser, Resource.RemoveGroupFromUser, Resource.usersGroup_delete, -1
          , ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1);

        actionInfos.Add(removeFromGroup);

        return actionInfos.ToArray();
      }
    }

  }

  public static class UserPropertiesControlActions
  {
    public static IActionInfo[] ActionInfos
    {
      get
      {
        List<IActionInfo> actionInfos = new List<IActionInfo>();
        actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

        // Unlike the group actions, this one takes its text and warning image from the Properties
        // resources rather than the Resource class.
        actionInfos.Add(new ActionInfo(UserPropertiesControl.ActionActivateAdministratorName, Dravodor.JalmeZo.ObjectModel.Properties.Resources.ActivateAdministrator, 
          Dravodor.JalmeZo.ObjectModel.Properties.Resources.ActivateAdministrator, Dravodor.JalmeZo.ObjectModel.Properties.Resources.warning, -1
          , ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1));

        return actionInfos.ToArray();
      }
    }
  }
}
