/*
 * Holds the shared name string for one standard menu separator.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins {
    public static class StandardSeparatorNames {
        public static string SeparatorAfterCreateRemoveObject = "SeparatorAfterCreateRemoveObject";
    }
}
