using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm {
    /// <summary>
    /// Добавить комментарий к заданию по согласованию
    /// </summary>
    public partial class СhangeContentsTask : Form {
        /// <summary>
        /// Добавить комментарий к заданию по согласованию
        /// </summary>
        public string ChangeContentsTaskText { get; set; }

        /// <summary>
        /// Values of zero or less are ignored, leaving the TextBox's current limit. For example, 0
        /// changes nothing.
        /// </summary>
        public int ChangeContentsTaskTextMaxLength {
            set {
                if (value > 0)
                    ChangeContentsTaskTextBox.MaxLength = value;
            }
        }

        /// <summary>
        /// Добавить комментарий к заданию по согласованию
        /// </summary>
        public СhangeContentsTask() {
            InitializeComponent();

            FontApplier.ApplyFont(this);
        }

        private void СhangeContentsTask_Load(object sender, EventArgs e) {
            // Copied in on Load, so ChangeContentsTaskText must be set before ShowDialog.
            ChangeContentsTaskTextBox.Text = ChangeContentsTaskText;
        }

        private void СhangeContentsTask_FormClosing(object sender, FormClosingEventArgs e) {
            // Copied back on every close, Cancel included. Callers read it only after OK.
            ChangeContentsTaskText = ChangeContentsTaskTextBox.Text;
        }        
    }
}
