/*
 * Draws a standard push-button frame behind the drop-down button while the pointer is outside it
 * and its drop-down is closed. The mouse enter and leave overrides and the drop-down open and
 * close overrides keep two flags that OnPaint reads. Only entering calls Invalidate directly, so
 * the frame is removed at once when hovering starts.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI
{
    public class ToolStripTreeDropDownButton : ToolStripDropDownButton
    {
        #region Fields (2) 

        private bool _MouseIn;

        private bool _DropDownActive;

        #endregion Fields 

        #region Overrides (5) 


        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The frame is skipped while the button is hovered or open, which leaves those states
            // to the base painting alone.
            if( !_MouseIn && !_DropDownActive )
            {
                // Example: Size 60 x 22 gives (0, 0, 60, 22), which loses 2 in height to (0, 0, 60, 20), then
                // Inflate(1, 1) gives (-1, -1, 62, 22).
                Rectangle rectangle = new Rectangle( Point.Empty, Size );
                rectangle.Height -= 2;
                rectangle.Inflate( 1, 1 );
                ButtonRenderer.DrawButton(e.Graphics, rectangle, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
            }

            // Base painting runs after the frame, so text, image and arrow are drawn on top of it.
            base.OnPaint(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _MouseIn = true;
            base.OnMouseEnter(e);
            // Repaints at once so that the idle frame drawn in OnPaint disappears as soon as the
            // pointer enters.
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _MouseIn = false;
            base.OnMouseLeave(e);
        }

        protected override void OnDropDownOpened(EventArgs e)
        {
            _DropDownActive = true;
            base.OnDropDownOpened(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            _DropDownActive = false;
            base.OnDropDownClosed(e);
        }


        #endregion Overrides 
    }
}
