/*
 * Draws one entry of a popup list as a button that shows its text and a delete image on the right.
 * The owning container passes in mouse positions through DetermMousePos, which records whether the
 * pointer is inside a 22-pixel square at the right edge and shows a "Delete" tooltip there. A
 * mouse press then raises RemoveItem when that flag is set and ItemClick otherwise, so the press
 * result depends on the last position reported. IsSelected switches painting between a hot button
 * look and a plain control-colored row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.FUIS;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    [DesignerCategory("Code")]
    public class PopupItem : Button
    {
        /// <summary>
        /// True while the last position given to DetermMousePos was inside the delete square;
        /// cleared on MouseLeave.
        /// </summary>
        private bool _DeleteAreaHasMouse;
        private bool _IsSelected;

        /// <summary>
        /// Required by designer
        /// </summary>
        public PopupItem()
            : this("button", null)
        {
        }

        /// <summary>
        /// Only used by this class
        /// </summary>
        private readonly ToolTip _LocalTolTip = new ToolTip();
        
        /// <summary>
        /// Only its horizontal total of 20 pixels is used, to widen the preferred size.
        /// </summary>
        private Padding _ButtonPadding = new Padding(10,0,10,0);
        public PopupItem(string text, AddressDescription2 addressDescription)
        {
            SuspendLayout();


            Margin = Padding.Empty;
            Text = text;
            AddressDescription2 = addressDescription;

            ResumeLayout(true);

            // The field is readonly, so it can be replaced only here in the constructor.
            _LocalTolTip.Dispose();
            _LocalTolTip = new ToolTip();

            MouseLeave += PopupItem_MouseLeave;
            MouseDown += PopupItem_MouseDown;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _LocalTolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        public AddressDescription2 AddressDescription2 { get; set; }

        private Image DeleteImage
        {
            get
            {
                return Resources.ImageDelete;
            }
        }
        /// <summary>
        /// Places the delete image 5 pixels from the right edge and centers it vertically; for a
        /// 100 by 24 button and a 16 by 16 image this gives X 79, Y 4.
        /// </summary>
        internal Rectangle ImageRectahgle
        {
            get
            {
                return new Rectangle(Width - (DeleteImage.Width + 5), (Height - DeleteImage.Height) / 2, DeleteImage.Width, DeleteImage.Height);

            }
        }
        /// <summary>
        /// Left empty because OnPaint covers the whole surface in both states, which avoids
        /// painting the background first.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (IsSelected)
            {
                ButtonRenderer.DrawButton(pevent.Graphics, DisplayRectangle, Text, Font,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding,
                    DeleteImage, ImageRectahgle, false, System.Windows.Forms.VisualStyles.PushButtonState.Hot);
            }
            else
            {
                // The unselected state fills the client area itself, since the background is not
                // painted elsewhere.
                pevent.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
                var textRectangle = DisplayRectangle;
                // The 3-pixel shift moves the text slightly right of the plain row's left edge.
                textRectangle.X += 3;
                TextRenderer.DrawText(pevent.Graphics, Text, Font,
                    textRectangle, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding);
            }
        }
        public event EventHandler RemoveItem;
        public event EventHandler ItemClick;
        private void PopupItem_MouseDown(object sender, MouseEventArgs e)
        {
            if (_DeleteAreaHasMouse)
            {
                if (RemoveItem != null)
                {
                    // RemoveItem is raised with this item as sender and empty arguments, while
                    // ItemClick below passes on the original sender and mouse arguments.
                    RemoveItem.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                if (ItemClick != null)
                {
                    ItemClick(sender, e);
                }
            }
        }
        private void PopupItem_MouseLeave(object sender, EventArgs e)
        {
            _LocalTolTip.Hide(this);
            _DeleteAreaHasMouse = false;
        }
        /// <summary>
        /// Expects a screen point, which PointToClient turns into client coordinates. The hit area
        /// is a fixed 22 by 22 square at the top right, separate from ImageRectahgle; for a width
        /// of 100 it starts at X 78.
        /// </summary>
        internal void DetermMousePos(Point location)
        {
            Rectangle removeFromListRectangle = new Rectangle(new Point(0,0), new Size(22, 22));
            removeFromListRectangle.X = Width - removeFromListRectangle.Width;
            if (removeFromListRectangle.Contains(PointToClient(location)))
            {
                // The tooltip is shown only when the pointer enters the square, not again on each
                // move inside it.
                if (!_DeleteAreaHasMouse)
                {
                    _LocalTolTip.Show("Delete", this, removeFromListRectangle.X, Bounds.Height);
                    _DeleteAreaHasMouse = true;
                }
            }
            else
            {
                _LocalTolTip.Hide(this);
                _DeleteAreaHasMouse = false;
            }
        }
        internal bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                // Repainting happens only when the value changes, so repeated sets with the same
                // value cost nothing.
                if (_IsSelected == value)
                    return;
                _IsSelected = value;
                Invalidate();
            }
        }
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size minimumSize = base.GetPreferredSize(proposedSize);
            // The width is replaced by the single-line text width while the height from the base
            // calculation is kept.
            minimumSize.Width = GdiTextUtils.MeasureText(Rectangle.Empty, Font, (int)TextFormatFlags.SingleLine, Text).Width;
            minimumSize.Width += DeleteImage.Width;

            // For example, 60 pixels of text plus a 16-pixel image plus 20 of padding gives 96.
            minimumSize.Width += _ButtonPadding.Horizontal;
            return minimumSize;
        }
    }
}
