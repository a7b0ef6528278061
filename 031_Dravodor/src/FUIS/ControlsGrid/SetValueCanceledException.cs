using System;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Thrown by ControlsGridCellEditBase when a BeforeValueChanging handler cancels the change;
    /// the cell catches it and keeps its old value.
    /// </summary>
    public class SetValueCanceledException : Exception
    {
    }
}
