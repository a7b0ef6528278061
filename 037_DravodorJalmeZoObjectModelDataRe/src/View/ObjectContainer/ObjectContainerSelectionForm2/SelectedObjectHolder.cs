using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2
{
    /// <summary>
    /// Represents the event handler delegate that handles selected objects changed events.
    /// </summary>
    public delegate void ObjectHolderChangedEventHandler(object sender, ObjectHolderEventArgs e);
}
