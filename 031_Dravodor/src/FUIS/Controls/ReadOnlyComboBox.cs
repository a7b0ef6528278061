using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS.Controls
{
    /// <summary>
    /// ComboBox that can be made read-only: it then keeps its value, does not drop down, and is
    /// drawn in ReadOnlyBackColor and ReadOnlyForeColor.
    /// </summary>
    public class ReadOnlyComboBox : ComboBox
    {
        private bool _ReadOnly;
        private Color _EditBackColor;
        private Color _EditForeColor;

        [Category("Appearance")]
        public Color ReadOnlyBackColor { get; set; }

        [Category("Appearance")]
        public Color ReadOnlyForeColor { get; set; }

        public ReadOnlyComboBox()
        {
            ReadOnlyBackColor = SystemColors.Control;
            ReadOnlyForeColor = SystemColors.WindowText;
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                if (_ReadOnly == value)
                    return;
                _ReadOnly = value;
                if (value)
                {
                    _EditBackColor = BackColor;
                    _EditForeColor = ForeColor;
                    BackColor = ReadOnlyBackColor;
                    ForeColor = ReadOnlyForeColor;
                    DroppedDown = false;
                }
                else
                {
                    BackColor = _EditBackColor;
                    ForeColor = _EditForeColor;
                }
            }
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (_ReadOnly)
                BeginInvoke(new MethodInvoker(delegate { DroppedDown = false; }));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_ReadOnly && _ChangesValue(e.KeyCode))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_ReadOnly)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (_ReadOnly)
            {
                HandledMouseEventArgs handled = e as HandledMouseEventArgs;
                if (handled != null)
                    handled.Handled = true;
                return;
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Keys that select another item or edit the text; copying and moving the focus stay.
        /// </summary>
        private static bool _ChangesValue(Keys key)
        {
            switch (key)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                case Keys.Back:
                case Keys.F4:
                    return true;
                default:
                    return false;
            }
        }
    }
}
