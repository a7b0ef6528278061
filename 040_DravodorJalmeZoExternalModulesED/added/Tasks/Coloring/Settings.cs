// No part defined it; written from its callers: Coloring/ISettingsLoader.cs returns it, and ColorTaskOnStart and
// ColorHighlightingOfTasks read it. Its values are the colour highlighting attributes of the routing documents
// library (166 Schema/Library), as the administrator's form (112 ColorHighlightingControl) edits them.
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    /// <summary>
    /// Colour highlighting of tasks by their term.
    /// </summary>
    internal class Settings
    {
        /// <summary>
        /// Tasks are highlighted at all.
        /// </summary>
        public bool ColorHighlightingOfTasks { get; set; }

        /// <summary>
        /// Tasks whose term approaches are highlighted too.
        /// </summary>
        public bool ColorHighlightDueDateApproaching { get; set; }

        /// <summary>
        /// How many days before its term a task counts as approaching it.
        /// </summary>
        public short DueDateApproachNumberOfDays { get; set; }
    }
}
