/*
 * Holds the shared name string for the design-mode tool strip.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins {
    public static class StandardToolStripNames {
        public static string DesignModeToolStrip = "DesignModeToolStrip";
    }
}
