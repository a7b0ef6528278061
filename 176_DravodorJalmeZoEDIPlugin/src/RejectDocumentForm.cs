using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    /// <summary>
    /// Asks for the comment sent with a rejected incoming document; OK stays disabled until the
    /// comment has non-whitespace text.
    /// </summary>
    public class RejectDocumentForm : Form
    {
        private Button _ButtonCancel;
        private Button _ButtonOK;
        private Label _LabelComment;
        private TextBox _TextBoxComment;

        public RejectDocumentForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The comment as typed, without trimming.
        /// </summary>
        public string RejectComment
        {
            get { return _TextBoxComment.Text; }
        }

        private void _UpdateControls()
        {
            _ButtonOK.Enabled = !string.IsNullOrWhiteSpace(_TextBoxComment.Text);
        }

        private void InitializeComponent()
        {
            this._LabelComment = new Label();
            this._TextBoxComment = new TextBox();
            this._ButtonOK = new Button();
            this._ButtonCancel = new Button();
            this.SuspendLayout();

            this._LabelComment.AutoSize = true;
            this._LabelComment.Location = new System.Drawing.Point(12, 12);
            this._LabelComment.Name = "_LabelComment";
            this._LabelComment.Text = "Reason for rejection:";

            this._TextBoxComment.Location = new System.Drawing.Point(12, 32);
            this._TextBoxComment.Multiline = true;
            this._TextBoxComment.Name = "_TextBoxComment";
            this._TextBoxComment.ScrollBars = ScrollBars.Vertical;
            this._TextBoxComment.Size = new System.Drawing.Size(376, 100);
            this._TextBoxComment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._TextBoxComment.TextChanged += (s, e) => _UpdateControls();

            this._ButtonOK.DialogResult = DialogResult.OK;
            this._ButtonOK.Location = new System.Drawing.Point(232, 142);
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.Text = "OK";
            this._ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            this._ButtonCancel.DialogResult = DialogResult.Cancel;
            this._ButtonCancel.Location = new System.Drawing.Point(313, 142);
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.Text = "Cancel";
            this._ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            this.AcceptButton = this._ButtonOK;
            this.CancelButton = this._ButtonCancel;
            this.ClientSize = new System.Drawing.Size(400, 177);
            this.Controls.Add(this._LabelComment);
            this.Controls.Add(this._TextBoxComment);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "RejectDocumentForm";
            this.Text = Resource.RejectDocument;
            this.Load += (s, e) => _UpdateControls();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
