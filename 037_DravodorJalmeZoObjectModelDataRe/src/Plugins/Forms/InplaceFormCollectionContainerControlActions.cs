/*
 * Builds the list of actions offered by an in-place form collection container: save, save and
 * close, delete, preview mode, a design-mode entry with two sub-items, and close. Each action is
 * an ActionInfo filled with resource strings, an image, a menu name, a shortcut and numeric
 * arguments. The results come back as one flat array in the order they were added.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary />
    public static class InplaceFormCollectionContainerControlActions
    {
        /// <summary />
        public static IActionInfo[] ActionInfos
        {
            // Each read of the property builds a new list, so every caller gets its own array, and
            // changing it does not affect later reads.
            get {
                // The order of the Add calls below is the order of the returned array.
                var actionInfoList = new List<IActionInfo>();

                // list all actions

                var actionSave = new ActionInfo(StandardActionNames.ActionSaveObject,       Resource.SaveChanges,
                    Resource.SaveChanges, Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageSave, -1, ToolStripItemDisplayStyle.Image,
                    true, StandardMenuNames.MenuItemFile, null, false, Shortcut.CtrlS, 5);
                    actionInfoList.Add(actionSave);

                // Save and close is bound to Ctrl+Shift+S, next to Ctrl+S for plain save, and
                // shows image and text where plain save shows only the image.
                var actionSaveAndClose = new ActionInfo(StandardActionNames.ActionSaveObjectAndCloseForm, Resource.SaveChangesAndCloseForm,
                    Resource.SaveChangesAndCloseForm, Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageSaveAndClose, -1, ToolStripItemDisplayStyle.ImageAndText,
                    true, StandardMenuNames.MenuItemFile, null, true, Shortcut.CtrlShiftS, 6);
                    actionInfoList.Add(actionSaveAndClose);

                // Delete passes false in the seventh argument, where both save actions pass true,
                // and has no shortcut.
                var actionDestroy = new ActionInfo(StandardActionNames.ActionDeleteObject,  Resource.Remove,
                    Resource.Remove, Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageDelete, -1, ToolStripItemDisplayStyle.ImageAndText,
                    false, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 7);
                    actionInfoList.Add(actionDestroy);

                // Unlike the other actions, the text argument is a literal string rather than a
                // resource, and the image is null with 11 in the next argument, where the others
                // pass an image and -1.
                var actionFilePreview = new ActionInfo(StandardActionNames.ActionFilePreviewMode,  "_ActionFilePreviewMode",
                    Resource.PreviewModeDescription, null, 11, ToolStripItemDisplayStyle.Image,
                    true, StandardMenuNames.MenuItemView, null, false, Shortcut.None, -1);
                    actionInfoList.Add(actionFilePreview);

                // Both design-mode items pass no menu name and are built before the parent action
                // below, which takes them as its sub-action array.
                var actionPersonalDesignModeItem = new ActionInfo(StandardActionNames.ActionPersonalDesignModeItem, Resource.ActionPersonalDesignModeItemText,
                    Resource.ActionPersonalDesignModeItemText, Resource.imageFormSettings, -1, ToolStripItemDisplayStyle.ImageAndText,
                    false, null, null, false, Shortcut.None, -1);
                    // The sub-items also go into the flat list themselves, so the returned array
                    // holds them as well as their parent.
                    actionInfoList.Add(actionPersonalDesignModeItem);

                var actionGlobalDesignModeItem = new ActionInfo(StandardActionNames.ActionGlobalDesignMode, Resource.ActionGlobalDesignModeText,
                    Resource.ActionGlobalDesignModeText, Resource.imageFormSettings, -1, ToolStripItemDisplayStyle.ImageAndText,
                    false, null, null, false, Shortcut.None, -1);
                    actionInfoList.Add(actionGlobalDesignModeItem);

                // The parent goes under the View menu and passes its two sub-items as the ninth
                // argument.
                var actionDesignerMode = new ActionInfo(StandardActionNames.ActionPersonalDesignMode, Resource.ActionPersonalDesignModeText,
                    Resource.ActionPersonalDesignModeText, Resource.imageFormSettings, -1, ToolStripItemDisplayStyle.Image,
                    false, StandardMenuNames.MenuItemView, new IActionInfo[] { actionPersonalDesignModeItem, actionGlobalDesignModeItem }, true, Shortcut.None, -1);
                    actionInfoList.Add(actionDesignerMode);

                // Close goes under the File menu and is added last.
                var actionClose = new ActionInfo(StandardActionNames.ActionCloseForm, Resource.Exit,
                    Resource.Exit,  Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageCloseForm, -1, ToolStripItemDisplayStyle.ImageAndText,
                    false, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 20);
                    actionInfoList.Add(actionClose);

                // return list of actions
                return actionInfoList.ToArray();
            }
        }
    }
}
