using System.ComponentModel;

namespace Dravodor.FUIS.ControlsGrid.Interface
{
    /// <summary>
    /// Arguments of a cancellable value change: Value is the value about to be set.
    /// </summary>
    public class CancelEventValueArgs : CancelEventArgs
    {
        public object Value { get; set; }
    }
}
