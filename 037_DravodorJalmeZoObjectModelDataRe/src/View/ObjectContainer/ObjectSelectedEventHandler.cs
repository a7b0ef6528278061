namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// <p>
    /// Describes a method that is called when an item is selected.
    /// </p> 
    /// </summary>
    public delegate void ObjectSelectedEventHandler(object sender, ObjectSelectionEventArgs e);
}
