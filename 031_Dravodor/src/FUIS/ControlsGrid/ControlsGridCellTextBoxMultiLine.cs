using System.Windows.Forms;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Multi-line text cell; Enter starts a new line. The row height decides how many lines show.
    /// </summary>
    public class ControlsGridCellTextBoxMultiLine : ControlsGridCellTextBoxBase
    {
        protected override void InitializeTextBox(TextBox textBox)
        {
            textBox.Multiline = true;
            textBox.AcceptsReturn = true;
            textBox.ScrollBars = ScrollBars.Vertical;
        }
    }
}
