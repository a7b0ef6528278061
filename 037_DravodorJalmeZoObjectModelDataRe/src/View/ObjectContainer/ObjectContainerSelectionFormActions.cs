/*
 * Returns the action list of ObjectContainerInplaceFormActions with one close-form entry appended
 * at the end, and rebuilds it on every read.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Статический класс описаний плагинов действий людя
    /// </summary>
    public static class ObjectContainerSelectionFormActions
    {
        /// <summary>
        /// Возвращает информацию о всех доступных действиях плагина
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> infos = new List<IActionInfo>();

                // actions from base class
                infos.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                // The name is ObjectContainerSelectionForm.ActionCloseFormName, the value that
                // form looks up to set the button's visibility and matches in ActionPerform, so
                // both sides must keep using it.
                ActionInfo ai_ActionCloseForm = new ActionInfo(ObjectContainerSelectionForm.ActionCloseFormName,
                    Resource.ActionCloseFormText, Resource.ActionCloseFormText,
                    Resource.ImageCloseForm, 1,
                    ToolStripItemDisplayStyle.ImageAndText, true, "Missing", null, false, Shortcut.None, (int)ToolbarNumberType.None);

                infos.Add(ai_ActionCloseForm);

                return infos.ToArray();
            }
        }

    }
}
