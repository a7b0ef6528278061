/*
 * Shows a vertical list of PopupItem controls and keeps at most one of them selected. Up and Down
 * key presses move the selection with wraparound, and mouse moves passed in through
 * OnInputSpyMouseMove select the item under the pointer and let it track its delete area. Layout
 * and preferred size are computed here: every child is stacked from the top at the width of the
 * widest one. Every child is cast to PopupItem, so any other control type would make these methods
 * throw InvalidCastException.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    [DesignerCategory("Code")]
    public class PopupItemsContainer : FlowLayoutPanel
    {
        /// <summary>
        /// Required by designer
        /// </summary>
        public PopupItemsContainer() :
            base()
        {
            AutoSize = true;
            FlowDirection = FlowDirection.TopDown;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void WndProc(ref Message m)
        {
            // Every key-down message is consumed here, including keys other than Up and Down, so
            // none of them reach the base handler.
            if (m.Msg == WinApi.WM_KEYDOWN)
            {
                if ((int)m.WParam == (int)Keys.Up || (int)m.WParam == (int)Keys.Down)
                {
                    MoveFocusVertically((int)m.WParam == (int)Keys.Up);
                }
                return;
            }
            base.WndProc(ref m);
        }

        private void MoveFocusVertically(bool up)
        {
            // With nothing selected the index starts at -1, so Down selects the first item and Up
            // wraps to the last.
            var selectedIndex = GetSelectedIndex();
            if (up)
            {
                selectedIndex--;
                // With 3 items and the first selected, Up gives -1, which wraps to index 2.
                if (selectedIndex < 0)
                    selectedIndex = Controls.Count - 1;
            }
            else
            {
                selectedIndex++;
                if (selectedIndex > Controls.Count - 1)
                    selectedIndex = 0;
            }
            SetSelectedIndex(selectedIndex);
        }

        public int GetSelectedIndex()
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                if (((PopupItem)Controls[i]).IsSelected)
                    return i;
            }
            return -1;
        }
        public PopupItem GetSelectedItem()
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                PopupItem item = (PopupItem)Controls[i];
                if (item.IsSelected)
                    return item;
            }
            return null;
        }
        internal void SetSelectedIndex(int index)
        {
            // Every child is set, so any index outside the range, such as -1, clears the whole
            // selection.
            for (int i = 0; i < Controls.Count; i++)
            {
                ((PopupItem)Controls[i]).IsSelected = (i == index);
            }
        }
        internal void SetSelectedItem(PopupItem item)
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                PopupItem currentItem = (PopupItem)Controls[i];
                // An item that is not a child of this container leaves every child unselected.
                currentItem.IsSelected = (currentItem == item);
            }
        }
        /// <summary>
        /// These handlers for mouse down, up and wheel always return false; only mouse move returns
        /// true, and only when it finds an item.
        /// </summary>
        public bool OnInputSpyMouseDown(InputSpyMouseEventArgs e)
        {
            return false;
        }

        public bool OnInputSpyMouseMove(InputSpyMouseEventArgs e)
        {
            // The window under the screen point is looked up rather than hit-testing children, so
            // the item found may belong to another container.
            var onMouseIntPtr = WinApi.WindowFromPoint(WinApi.POINT.FromPoint(e.Location));
            if (onMouseIntPtr == IntPtr.Zero)
                return false;
            var item = Control.FromHandle(onMouseIntPtr) as PopupItem;
            if (item != null)
            {
                SetSelectedItem(item);
                item.DetermMousePos(e.Location);
                return true;
            }
            return false;
        }

        public bool OnInputSpyMouseUp(InputSpyMouseEventArgs e)
        {
            return false;
        }

        public bool OnInputSpyMouseWheel(InputSpyMouseEventArgs e)
        {
            return false;
        }
        /// <summary>
        /// The proposed size is ignored: the height is the sum of the children's preferred heights
        /// and the width is the largest preferred width.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            var size = Size.Empty;
            foreach (Control control in Controls)
            {
                var controlSize = control.PreferredSize;
                size.Height += controlSize.Height;
                if (size.Width < controlSize.Width)
                    size.Width = controlSize.Width;
            }
            return size;
        }
        /// <summary>
        /// Replaces the flow layout without calling the base method. Each child is placed at X 0
        /// with the container's preferred width, so rows all have the same width; for two items 24
        /// pixels high, the tops are at 0 and 24.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            var height = 0;
            foreach (Control control in Controls)
            {
                control.Bounds = new Rectangle(new Point(0, height), new Size(PreferredSize.Width, control.PreferredSize.Height));
                height = control.Bounds.Bottom;
            }
        }
    }
}
