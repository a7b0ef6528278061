using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Arguments of the ObjectSelected and ObjectDeselected events of a check box column.
    /// </summary>
    public class ObjectSelectionEventArgs : EventArgs
    {
    }
}
