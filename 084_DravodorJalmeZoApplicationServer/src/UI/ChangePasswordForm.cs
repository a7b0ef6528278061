/*
 * A dialog that asks for a new password twice and returns the first entry through Password. OK is
 * enabled only while both boxes hold identical text, and this is rechecked on every edit of either
 * box.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
    public partial class ChangePasswordForm : Form
    {
        public ChangePasswordForm()
        {
            InitializeComponent();
            // Both boxes start empty and thus equal, so OK would otherwise be enabled before
            // anything is typed.
            _ButtonOK.Enabled = false;
            Text = string.Format(Resource.UserPasswordChanging, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
        }

        private void _PasswordTextBox_TextChanged(object sender, System.EventArgs e)
        {
            _CheckAcceptButton();
        }

        private void _PasswordConfirmationTextBox_TextChanged(object sender, System.EventArgs e)
        {
            _CheckAcceptButton();
        }

        private void _CheckAcceptButton()
        {
            // Empty matches empty, so clearing both boxes enables OK again.
            _ButtonOK.Enabled = _PasswordConfirmationTextBox.Text == _PasswordTextBox.Text;
        }

        public string Password
        {
            get { return _PasswordTextBox.Text; }
        }
    }
}
