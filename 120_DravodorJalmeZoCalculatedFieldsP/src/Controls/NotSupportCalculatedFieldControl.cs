using System.Windows.Forms;

namespace Dravodor.JalmeZo.CalculatedFields.Plugin.Controls
{
    /// <summary>
    /// The User Control to display an information message next to an info icon.
    /// </summary>
    internal partial class NotSupportCalculatedFieldControl : UserControl
    {
        public NotSupportCalculatedFieldControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the <see cref="System.Windows.Forms.Label"/> object, which is used
        /// to display the information message.
        /// </summary>
        public Label InfoLabel
        {
            // The label starts empty and sizes itself, so callers supply the message through this
            // property.
            get
            {
                return _InfoLabel;
            }
        }
    }
}
