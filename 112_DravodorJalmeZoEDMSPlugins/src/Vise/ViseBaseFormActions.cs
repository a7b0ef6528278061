/*
 * Builds the list of actions that a form offers by taking every action from
 * ApprovalBaseFormActions and appending four of its own: start route on save, add, edit and
 * delete. Each action is an ActionInfo that pairs an action name with its display text,
 * description and image from Resource, and places it under the standard File menu. Nothing is
 * cached, so each read of ActionInfos builds a fresh list.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
  #region Using
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;

  using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
  using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

  using RouteActionNames = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames;
  using Approval;
  #endregion

  /// <summary>
  /// Holds no state, so every caller sees the same set of actions, and the list is rebuilt on each
  /// access.
  /// </summary>
  public static class ViseBaseFormActions
  {
    #region Properties

    /// <summary>
    /// Order is significant: the inherited approval actions come first, followed by the four
    /// form-specific ones in the order they are added below. For example, if the approval list had
    /// three entries, the result would have seven, and delete would be last.
    /// </summary>
    public static IActionInfo[] ActionInfos
    {
      get
      {
        List<IActionInfo> actionInfos = new List<IActionInfo>();
        // Inherited actions are copied in before any of the new ones, and nothing here checks the
        // later additions against names already in the list.
        actionInfos.AddRange(ApprovalBaseFormActions.ActionInfos);

        // Unlike the other three, this action takes its name from the plugin's own ActionNames
        // rather than the route ActionNames alias, and shows only its email image on a tool strip.
        ActionInfo actionStartRouteOnSave = new ActionInfo(ActionNames.ActionStartRouteOnSave,
                                                           Resource.ViseBaseForm_ActionStartRouteOnSaveName,
                                                           Resource.ViseBaseForm_ActionStartRouteOnSaveDescription,
                                                           Resource.ImageEmail,
                                                           -1,
                                                           ToolStripItemDisplayStyle.Image,
                                                           true,
                                                           StandardMenuNames.MenuItemFile,
                                                           null,
                                                           true, 
                                                           Shortcut.None,
                                                           -1);

        actionInfos.Add(actionStartRouteOnSave);

        // Add is the only one of the four new actions shown with both image and text; the edit and
        // delete entries that follow are image-only.
        ActionInfo actionAdd = new ActionInfo(RouteActionNames.ActionAdd,
                                              Resource.ViseBaseForm_ActionAddText,
                                              Resource.ViseBaseForm_ActionAddDescription,
                                              Resource.ImageUserAdd,
                                              -1,
                                              ToolStripItemDisplayStyle.ImageAndText,
                                              true,
                                              StandardMenuNames.MenuItemFile,
                                              null,
                                              true,
                                              Shortcut.None,
                                              -1);
        actionInfos.Add(actionAdd);

        ActionInfo actionEdit = new ActionInfo(RouteActionNames.ActionEdit,
                                               Resource.ViseBaseForm_ActionEditText,
                                               Resource.ViseBaseForm_ActionEditDescription,
                                               Resource.ImageDocumentEdit,
                                               -1,
                                               ToolStripItemDisplayStyle.Image,
                                               true,
                                               StandardMenuNames.MenuItemFile,
                                               null,
                                               true,
                                              Shortcut.None,
                                              -1);
        actionInfos.Add(actionEdit);

        ActionInfo actionDelete = new ActionInfo(RouteActionNames.ActionDelete,
                                                 Resource.ViseBaseForm_ActionDeleteText,
                                                 Resource.ViseBaseForm_ActionDeleteDescription,
                                                 Resource.ImageUserRemove,
                                                 -1,
                                                 ToolStripItemDisplayStyle.Image,
                                                 true,
                                                 StandardMenuNames.MenuItemFile,
                                                 null,
                                                 true,
                                              Shortcut.None,
                                              -1);
        actionInfos.Add(actionDelete);

        // Returns a new array, so a caller that changes it affects neither the list built here nor
        // the result of later reads.
        return actionInfos.ToArray();
      }
    }

    #endregion
  }
}
