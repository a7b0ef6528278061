using System;
using System.Windows.Forms;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// DateTimePicker whose value may be empty: null clears the check box, a DateTime checks it.
    /// Used with ShowCheckBox set.
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
        /// <summary>
        /// The picked date, or null while the check box is cleared.
        /// </summary>
        public new object Value
        {
            get { return Checked ? (object)base.Value : null; }
            set
            {
                if (value == null)
                {
                    Checked = false;
                }
                else
                {
                    base.Value = (DateTime)value;
                    Checked = true;
                }
            }
        }
    }
}
