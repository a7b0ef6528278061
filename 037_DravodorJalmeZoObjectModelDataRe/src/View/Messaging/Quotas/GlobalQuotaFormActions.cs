/*
 * Builds the list of actions for the global quota view. It starts with the base properties-control
 * actions and then adds one recalculate-size action placed in the File menu. The result is
 * returned as an array that is built anew on every read.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas
{
    /// <summary>
    /// Класс содержит описания действий для глобального просмотра квот.
    /// </summary>
    public static class GlobalQuotaFormActions
    {
        /// <summary>
        /// Возвращает описания действий которые должны быть включены в форму просмотра документа
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get 
            { 
                // A new list is created on each get, so callers never share the returned array
                // itself.
                List<IActionInfo> coll = new List<IActionInfo>();
                coll.AddRange(BasePropertiesControlActions.ActionInfos);

                // The same resource string is passed for both text arguments, and
                // GlobalQuotaForm.ActionRecalcSizeName ties this entry to that form.
                IActionInfo action = new ActionInfo(
                    GlobalQuotaForm.ActionRecalcSizeName,
                    Resources.RecalcSizeMaster,
                    Resources.RecalcSizeMaster,
                    Resources.image_FolderRefresh,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    1
                    );
                // It is added after the base actions, so it is always the last element of the
                // returned array.
                coll.Add(action);

                return coll.ToArray();
            }
        }
    }
}
