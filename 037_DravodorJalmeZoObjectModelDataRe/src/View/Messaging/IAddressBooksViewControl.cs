using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    /// <summary>
    /// Describes a control that shows address books.
    /// </summary>
    public interface IAddressBooksViewControl
    {
        /// <summary>
        /// Gets the object container view shown by the control.
        /// </summary>
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IObjectContainerView ObjectContainerView { get; }

        /// <summary>
        /// Gets the windows forms control.
        /// </summary>
        Control Control { get; }
    }
}
