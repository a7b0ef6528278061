/*
 * Supplies the action list for the categories view: every action of the base properties page,
 * followed by an add-category entry and a remove-category entry. Both extra entries go into the
 * File menu, show image and text, and have no shortcut. They are built afresh, together with a new
 * array, on every read of ActionInfos.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.Properties;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor2 {
    public static class CategoriesViewActions {

        public static IActionInfo[] ActionInfos {
            get {
                List<IActionInfo> result = new List<IActionInfo>();
                // Base actions come first, so the two category actions follow them in the returned
                // order.
                result.AddRange(BasePropertiesControlActions.ActionInfos);
                ActionInfo sep = new ActionInfo(
                    CategoriesView.ActionAddCategoryName,
                    Resources.AddCatName,
                    Resources.AddCatDesc,
                    global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageChooseNewPhoto,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    1);
                result.Add(sep);
                // Built the same way as the add entry; only the name, texts, image and last
                // argument differ.
                ActionInfo ri = new ActionInfo(
                    CategoriesView.ActionRemoveCategoryName,
                    Resources.RemoveCategoryName,
                    Resources.RemoveCategoryDesc,
                    global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageDelete,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    2);
                result.Add(ri);
                return result.ToArray();
            }
        }
    }
}
