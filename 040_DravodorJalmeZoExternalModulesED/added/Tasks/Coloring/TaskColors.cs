// No part defined it; written from its callers: Configuration/Configuration.cs and Tasks/TaskManager.cs hand it to
// ColorTaskOnStart and ColorHighlightingOfTasks. The values are indexes of the client's highlight palette
// (037 View/ObjectContainer/DesignColors), which shows the BackColorStyle of an object in its row; no part names
// the three indexes, so these were chosen here: light red, light orange and light yellow.
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    /// <summary>
    /// Palette indexes of the task highlights.
    /// </summary>
    internal class TaskColors : ITaskColors
    {
        /// <summary>#FFCCCC</summary>
        public short Overdue
        {
            get { return 28; }
        }

        /// <summary>#FFCC99</summary>
        public short ForToday
        {
            get { return 18; }
        }

        /// <summary>#FFFFCC</summary>
        public short Approaching
        {
            get { return 1; }
        }
    }
}
