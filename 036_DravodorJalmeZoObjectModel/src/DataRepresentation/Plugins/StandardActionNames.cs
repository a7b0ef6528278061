/*
 * Shared string keys for the standard actions, such as save, close, refresh, edit, about, preview
 * and design modes. Callers refer to these keys through the fields instead of repeating literals.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins {
    public static class StandardActionNames {
        /// <summary>
        /// Each value here is identical to its field name, so a key written by hand matches the
        /// field.
        /// </summary>
        public static string ActionCloseForm = "ActionCloseForm";
        public static string ActionCreateNewObject = "ActionCreateNewObject";
        public static string ActionRemoveObjectReference = "ActionRemoveObjectReference";
        public static string ActionRefresh = "ActionRefresh";
        public static string ActionSaveObject = "ActionSaveObject";
        public static string ActionSaveObjectAndCloseForm = "ActionSaveObjectAndCloseForm";
        public static string ActionDeleteObject = "ActionDeleteObject";
        public static string ActionAppExit = "ActionAppExit";

        public static string ActionEditCut = "ActionEditCut";
        public static string ActionEditPaste = "ActionEditPaste";
        public static string ActionEditCopy = "ActionEditCopy";

        public static string ActionAbout = "ActionAbout";
        public static string ActionFilePreviewMode = "ActionFilePreviewMode";

        /// <summary>
        /// The personal and global design modes are separate keys. ActionPersonalDesignModeItem is
        /// a third key, distinct from both.
        /// </summary>
        public static string ActionPersonalDesignMode = "ActionPersonalDesignMode";
        public static string ActionGlobalDesignMode = "ActionGlobalDesignMode";

        public static string ActionPersonalDesignModeItem = "ActionPersonalDesignModeItem";

        public static string ActionSettingViewsCard = "ActionSettingViewsCard";
        public static string ActionSettingAdminView = "ActionSettingAdminView";
        public static string ActionEnableFolderExtendedProperties = "ActionEnableFolderExtendedProperties";
    }
}
