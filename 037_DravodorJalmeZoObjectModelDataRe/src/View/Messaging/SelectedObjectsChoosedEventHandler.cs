namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    /// <summary>
    /// Defines the delegate used when selected objects are chosen.
    /// </summary>
    public delegate void SelectedObjectsChoosedEventHandler(object sender, SelectedObjectsChoosedEventArgs e);
}
