using System;
using System.Windows.Forms;

namespace Dravodor.FUIS.Controls
{
    /// <summary>
    /// NumericUpDown that takes a typed number as its Value at once, so ValueChanged follows the
    /// typing instead of waiting for the focus to leave.
    /// </summary>
    public class NumericUpDownEx : NumericUpDown
    {
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            decimal typed;
            if (!UserEdit || !decimal.TryParse(Text, out typed))
                return;
            if (typed >= Minimum && typed <= Maximum && typed != Value)
                Value = typed;
        }
    }
}
