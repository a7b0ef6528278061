/*
 * A confirmation dialog for deleting a signature. The delete button, which closes the dialog with
 * OK, is enabled only while the agree check box is ticked, and every change of the box
 * re-evaluates that.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    public partial class DeleteSignatureForm : Form
    {
        #region Constructors

        public DeleteSignatureForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
            _DeleteButton.Image = Resource.warningImage;

            // Starting unchecked means the dialog always opens with deletion disabled.
            _AgreeСheckBox.Checked = false;

            _RefreshButtonOkState();
        }

        #endregion

        #region Private methods

        private void _AgreeСheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _RefreshButtonOkState();
        }

        private void _RefreshButtonOkState()
        {
            _DeleteButton.Enabled = _AgreeСheckBox.Checked;
        }

        #endregion
    }
}
