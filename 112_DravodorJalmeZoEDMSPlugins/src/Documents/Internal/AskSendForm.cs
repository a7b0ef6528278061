using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Internal
{
    public partial class AskSendForm : Form
    {
        /// <summary>
        /// Send options dialog. Each property maps straight to a checkbox, so the caller sets the
        /// properties before ShowDialog and reads them after.
        /// </summary>
        public AskSendForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        public bool CreateRoute
        {
            get { return _CheckBoxCreateRoute.Checked; }
            set { _CheckBoxCreateRoute.Checked = value; }
        }

        public bool DontStartRoute
        {
            get { return _CheckBoxDontStartRoute.Checked; }
            set { _CheckBoxDontStartRoute.Checked = value; }
        }

        public bool DontShowAfterRegistration
        {
            get { return _CheckBoxDontShow.Checked; }
            set { _CheckBoxDontShow.Checked = value; }
        }

        public bool SendToAuthorForApproval
        {
            get { return _CheckBoxSendToAuthorForApproval.Checked; }
            set { _CheckBoxSendToAuthorForApproval.Checked = value; }
        }

        /// <summary>
        /// Disabling keeps the checked value, so the caller sets the value first and then locks it.
        /// </summary>
        public bool SendToAuthorForApprovalEnabled
        {
            get { return _CheckBoxSendToAuthorForApproval.Enabled; }
            set { _CheckBoxSendToAuthorForApproval.Enabled = value; }
        }

        /// <summary>
        /// "Don't start route" applies only when a route is created, so it is enabled only while
        /// route creation is checked. This runs on load and on every toggle.
        /// </summary>
        private void _InitializeControls()
        {
            _CheckBoxDontStartRoute.Enabled = _CheckBoxCreateRoute.Checked;
        }

        private void _CheckBoxCreateRoute_CheckedChanged(object sender, EventArgs e)
        {
            _InitializeControls();
        }

        private void AskSendForm_Load(object sender, EventArgs e)
        {
            _InitializeControls();
        }
    }
}
