/*
 * Dialog that collects a revoke comment. OK is enabled only while the comment has non-whitespace
 * text, and this is rechecked when the form loads and on every text change. Callers read
 * RevokeComment after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA
{
    /// <summary>
    /// Форма отзыва заявки
    /// </summary>
    public partial class RevokeForm : Form
    {
        public RevokeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Введений коментар
        /// </summary>
        public string RevokeComment { get { return _TextBoxComment.Text;} }

        private void _UpdateControls()
        {
            // A comment of only spaces, such as "   ", keeps OK disabled.
            _ButtonOK.Enabled = !string.IsNullOrWhiteSpace(_TextBoxComment.Text);
        }

        private void RevokeForm_Load(object sender, EventArgs e)
        {
            _UpdateControls();
        }

        private void _TextBoxComment_TextChanged(object sender, EventArgs e)
        {
            _UpdateControls();
        }
    }
}
