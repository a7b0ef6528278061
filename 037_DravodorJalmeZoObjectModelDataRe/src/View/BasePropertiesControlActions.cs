using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    /// <summary>
    /// The actions of BasePropertiesControl (see its ActionPerform): printing a report of the object.
    /// </summary>
    public static class BasePropertiesControlActions
    {
        /// <summary>
        /// A new array on every read, so that callers can add their own actions to it.
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                return new IActionInfo[]
                {
                    new ActionInfo(BasePropertiesControl.ActionReportPrintName, Resources.PrintReport, Resources.PrintReport,
                        Resources.print, 4, ToolStripItemDisplayStyle.ImageAndText,
                        true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 7)
                };
            }
        }
    }
}
