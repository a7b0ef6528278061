/*
 * Shows a modal dialog that collects a rejection comment, which the caller reads back through
 * RejectComment after the dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.EDMS.Plugins.SEV;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    public partial class RejectDocumentForm : Form
    {
        #region Constructors
        public RejectDocumentForm()
        {
            InitializeComponent();
        }        
        #endregion
        
        #region Public Properties
        public string RejectComment
        {
            get
            {
                return _TextBoxComment.Text;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs on load and on every text change, so the OK button always reflects the current
        /// text. For example, a comment of "   " keeps the button disabled, while "x" enables it.
        /// </summary>
        private void _UpdateControls()
        {
            _ButtonOK.Enabled = (!string.IsNullOrWhiteSpace(_TextBoxComment.Text));
        }
        private void RejectDocumentForm_Load(object sender, EventArgs e)
        {
            _UpdateControls();
        }
        private void _TextBoxComment_TextChanged(object sender, EventArgs e)
        {
            _UpdateControls();
        }
        #endregion
    }
}
