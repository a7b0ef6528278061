/*
 * Shared string keys for the main menu strip, its top-level items and the standard tool strip.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins {
    public static class StandardMenuNames {
        public static string MenuStripMain = "MenuStripMain";

        public static string MenuItemFile = "MenuItemFile";
        public static string MenuItemEdit = "MenuItemEdit";
        public static string MenuItemTools = "MenuItemTools";
        public static string MenuItemHelp = "MenuItemHelp";

        /// <summary>
        /// These values differ from their field names. For example, MenuItemActions is "Actions",
        /// so always match on the value.
        /// </summary>
        public static string MenuItemActions = "Actions";
        public static string MenuItemHelpShow = "_ShowHelpToolStripMenuItem";
        public static string ToolStripStandard = "StandardToolStrip";
        public static string MenuItemView = "MenuItemView";
    }
}
