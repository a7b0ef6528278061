namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    /// <summary>
    /// Handles BaseContainerDeleterForm.DeleteingEntity, raised before each entity is deleted.
    /// </summary>
    public delegate void DeleteingEntityEventHandler(object sender, DeleteingEntityEventArgs e);
}
