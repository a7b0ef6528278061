namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Toolbar merge positions of the container actions; None (-1) gives an action no fixed place.
    /// </summary>
    public enum ToolbarNumberType
    {
        None = -1
    }
}
