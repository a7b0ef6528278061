using System.Windows.Forms;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Single-line text cell. MaxLength limits the input; MinLength is kept for the owner's check.
    /// </summary>
    public class ControlsGridCellTextBox : ControlsGridCellTextBoxBase
    {
        private int? _MaxLength;

        /// <summary>
        /// Longest text allowed; null is the text box default.
        /// </summary>
        public int? MaxLength
        {
            get { return _MaxLength; }
            set
            {
                _MaxLength = value;
                if (TextBox != null)
                    _ApplyMaxLength(TextBox);
            }
        }

        /// <summary>
        /// Shortest non-empty text the owner accepts; the cell does not enforce it.
        /// </summary>
        public int? MinLength { get; set; }

        protected override void InitializeTextBox(TextBox textBox)
        {
            _ApplyMaxLength(textBox);
        }

        private void _ApplyMaxLength(TextBox textBox)
        {
            textBox.MaxLength = _MaxLength.HasValue && _MaxLength.Value > 0 ? _MaxLength.Value : short.MaxValue;
        }
    }
}
