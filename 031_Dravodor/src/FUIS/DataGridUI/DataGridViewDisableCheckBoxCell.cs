using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Dravodor.FUIS.DataGridUI
{
    /// <summary>
    /// Check box cell that, while not Enabled, is drawn greyed and ignores clicks and the space
    /// key.
    /// </summary>
    public class DataGridViewDisableCheckBoxCell : DataGridViewCheckBoxCell
    {
        private bool _Enabled = true;

        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
                if (DataGridView != null && RowIndex >= 0)
                    DataGridView.InvalidateCell(this);
            }
        }

        public override object Clone()
        {
            DataGridViewDisableCheckBoxCell cell = (DataGridViewDisableCheckBoxCell)base.Clone();
            cell.Enabled = _Enabled;
            return cell;
        }

        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            if (_Enabled)
                base.OnContentClick(e);
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (_Enabled)
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            if (_Enabled)
                base.OnMouseUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
        {
            if (_Enabled)
                base.OnKeyDown(e, rowIndex);
        }

        protected override void OnKeyUp(KeyEventArgs e, int rowIndex)
        {
            if (_Enabled)
                base.OnKeyUp(e, rowIndex);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            if (_Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue,
                    errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            // Background and border as usual, then the box in its disabled state.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue,
                errorText, cellStyle, advancedBorderStyle,
                paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ContentBackground));
            bool isChecked = formattedValue is bool ? (bool)formattedValue
                : formattedValue is CheckState && (CheckState)formattedValue == CheckState.Checked;
            CheckBoxState state = isChecked ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
            Size glyph = CheckBoxRenderer.GetGlyphSize(graphics, state);
            Point location = new Point(
                cellBounds.X + (cellBounds.Width - glyph.Width) / 2,
                cellBounds.Y + (cellBounds.Height - glyph.Height) / 2);
            CheckBoxRenderer.DrawCheckBox(graphics, location, state);
        }
    }
}
