/*
 * Shows a warning dialog with a message and keeps OK disabled until the user ticks the
 * confirmation box.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    public partial class ConfirmNoDigitalSignatureForm : Form
    {
        public ConfirmNoDigitalSignatureForm()
        {
            InitializeComponent();
        }

        public string ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// ErrorMessage must be set before the form is shown; the box is cleared on every load so
        /// OK always starts disabled.
        /// </summary>
        void ConfirmNoDigitalSignatureForm_Load(object sender, EventArgs e)
        {
            _LabelErrorMessage.Text = ErrorMessage;
            _CheckBoxConfirm.Checked = false;
            _UpdateControls();
        }

        /// <summary>
        /// The single place tying OK to the check box, called on load and on each change.
        /// </summary>
        void _UpdateControls()
        {
            _ButtonOK.Enabled = _CheckBoxConfirm.Checked;
        }

        void _CheckBoxConfirm_CheckedChanged(object sender, EventArgs e)
        {
            _UpdateControls();
        }
    }
}
