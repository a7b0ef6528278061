// Stand-in for SourceGrid.Cells.Controllers.ControllerBase of the SourceGrid library, written from its callers
// (part 037): receives the events of the cells it is added to (or of every cell, when added to Grid.Controller).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SourceGrid.Cells.Controllers
{
    public class ControllerBase
    {
        /// <summary>A left click that went down and up on the same cell.</summary>
        public virtual void OnClick(CellContext sender, EventArgs e) { }

        public virtual void OnMouseUp(CellContext sender, MouseEventArgs e) { }

        /// <summary>Sent for the focused cell; set e.Handled to stop the grid's own key handling.</summary>
        public virtual void OnKeyDown(CellContext sender, KeyEventArgs e) { }

        public virtual void OnMouseEnter(CellContext sender, EventArgs e) { }

        public virtual void OnMouseLeave(CellContext sender, EventArgs e) { }

        public virtual void OnFocusEntered(CellContext sender, EventArgs e) { }

        /// <summary>Setting e.Cancel keeps the focus on the cell.</summary>
        public virtual void OnFocusLeaving(CellContext sender, CancelEventArgs e) { }

        /// <summary>A cell takes the focus only when every controller of it agrees.</summary>
        public virtual bool CanReceiveFocus(CellContext sender, EventArgs e)
        {
            return true;
        }

        /// <summary>Setting e.Cancel stops the cell's editor from opening.</summary>
        public virtual void OnEditStarting(CellContext sender, CancelEventArgs e) { }
    }
}
