/*
 * Lists the commands that the route designer form offers, as action descriptors. The single
 * ActionInfos getter builds a new list on every read. It starts with
 * BasePropertiesControlActions.ActionInfos, so the shared property-control commands come first,
 * then appends the route commands in a fixed order and returns them as an array.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

    public static class DesignerFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                var result = new List<IActionInfo>();

                // The base actions are copied in first, so any caller that relies on positions
                // finds the route actions after them.
                result.AddRange(BasePropertiesControlActions.ActionInfos);

                // Text and description get the same resource here and in every action below except
                // ActionSettingUpSecurity, the only one in this getter with a separate
                // description.
                var actionRouteStart = new ActionInfo(
                   ActionNames.ActionRouteStart,
                   Resources.ActionRouteStart_Text,
                   Resources.ActionRouteStart_Text,
                   Resources.image_Route_Start);
                result.Add(actionRouteStart);

                var actionAddPoint = new ActionInfo(
                   ActionNames.ActionAddPoint,
                   Resources.ActionAddPointText,
                   Resources.ActionAddPointText,
                   Resources.ImageActionAddPoint);
                result.Add(actionAddPoint);

                var actionRemovePoint = new ActionInfo(
                   ActionNames.ActionRemovePoint,
                   Resources.ActionRemovePointText,
                   Resources.ActionRemovePointText,
                   Resources.ImageActionRemovePoint);
                result.Add(actionRemovePoint);

                // Moving left and moving right are separate actions, each with its own name, text
                // and image.
                var actionMovePointLeft = new ActionInfo(
                   ActionNames.ActionMovePointLeft,
                   Resources.ActionMovePointLeftText,
                   Resources.ActionMovePointLeftText,
                   Resources.ImageActionMovePointLeft);
                result.Add(actionMovePointLeft);

                var actionMovePointRight = new ActionInfo(
                   ActionNames.ActionMovePointRight,
                   Resources.ActionMovePointRightText,
                   Resources.ActionMovePointRightText,
                   Resources.ImageActionMovePointRight);
                result.Add(actionMovePointRight);

                // This action is registered under ActionNames.ActionORStepInRoutePoint but
                // labelled with the AndDescription resource and ImageActionAnd. From here on each
                // action passes displayStyle Image, while the five above keep the constructor's
                // default.
                var actionAnd = new ActionInfo(
                   ActionNames.ActionORStepInRoutePoint,
                   Resources.AndDescription,
                   Resources.AndDescription,
                   Resources.ImageActionAnd,
                   displayStyle: ToolStripItemDisplayStyle.Image);
                result.Add(actionAnd);

                // Created with the Off text as both label and description.
                var actionsShouldRouteForAllUsers = new ActionInfo(
                ActionNames.ActionShowRouteForAllUsers,
                Resources.ActionShowRouteForAllUsersTextOff,
                Resources.ActionShowRouteForAllUsersTextOff,
                Resources.ImageActionShowRouteForAllUsers,
                displayStyle: ToolStripItemDisplayStyle.Image);
                result.Add(actionsShouldRouteForAllUsers);

                var actionsSettingUpSecurity = new ActionInfo(
                ActionNames.ActionSettingUpSecurity,
                Resources.ActionSettingUpSecurityText,
                Resources.ActionSettingUpSecurityDescription,
                Resources.ImageActionSettingUpSecurity,
                displayStyle: ToolStripItemDisplayStyle.Image);
                result.Add(actionsSettingUpSecurity);

                var actionRouteExport = new ActionInfo(
                   ActionNames.ActionExportTemplateRoute,
                   Resources.ActionExportRouteDescription,
                   Resources.ActionExportRouteDescription,
                   Resources.ImageActionRouteExport,
                   displayStyle: ToolStripItemDisplayStyle.Image);
                result.Add(actionRouteExport);

                // Created with the not-immediately description and image.
                var actionImmediatelyRunRouteTemplate = new ActionInfo(
                  ActionNames.ActionImmediatelyRunRouteTemplate,
                  Resources.NotRunRouteImmediatelyDescription,
                  Resources.NotRunRouteImmediatelyDescription,
                  Resources.ImageNotImmediatelyRunRouteTemplate,
                  displayStyle: ToolStripItemDisplayStyle.Image);
                result.Add(actionImmediatelyRunRouteTemplate);
                
      
                // ToArray copies the list, so the returned array is a new object on each read.
                return result.ToArray();

            }
        }
    }
}
