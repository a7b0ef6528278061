using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Actions of a route point page (RoutePointControl.ActionPerform handles them): start the
    /// route, close the point, send it for revision, set up its security.
    /// </summary>
    public static class RoutePointControlActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                actionInfos.Add(new ActionInfo(ActionNames.ActionRouteStart, Resources.ActionRouteStart_Text,
                    Resources.ActionRouteStart_Description, Resources.image_Route_Start, -1, ToolStripItemDisplayStyle.ImageAndText,
                    true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1));
                actionInfos.Add(new ActionInfo(ActionNames.ActionRoutePointClose, Resources.ClosePoint,
                    Resources.ClosePoint, Resources.ImageClosePoint, -1, ToolStripItemDisplayStyle.ImageAndText,
                    true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1));
                actionInfos.Add(new ActionInfo(ActionNames.ActionRoutePointRevision, Resources.ActionRevisionText,
                    Resources.ActionRevisionDesc, Resources.ImageRevision, -1, ToolStripItemDisplayStyle.ImageAndText,
                    true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1));
                actionInfos.Add(new ActionInfo(Designer.Form.ActionNames.ActionSettingUpSecurity, Designer.Form.Resources.ActionSettingUpSecurityText,
                    Designer.Form.Resources.ActionSettingUpSecurityDescription, Designer.Form.Resources.ImageActionSettingUpSecurity, -1, ToolStripItemDisplayStyle.Image,
                    true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1));
                return actionInfos.ToArray();
            }
        }
    }
}
