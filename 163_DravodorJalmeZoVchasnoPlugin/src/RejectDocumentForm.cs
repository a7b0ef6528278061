/*
 * A modal dialog that collects a rejection comment. OK stays enabled only while the comment has a
 * non-whitespace character; this is checked once on load and again on every text change. After OK,
 * the caller reads RejectComment.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    public class RejectDocumentForm : Form
    {
        private IContainer components = null;
        private Button _ButtonCancel;
        private Button _ButtonOK;
        private Label _LabelMain;
        private PictureBox pictureBox1;
        private Label _LabelDescr;
        private Label _LabelComment;
        private TextBox _TextBoxComment;

        public RejectDocumentForm()
        {
            InitializeComponent();
        }

        public string RejectComment
        {
            get
            {
                // Returns the text as typed, without trimming, so leading and trailing spaces
                // reach the caller.
                return _TextBoxComment.Text;
            }
        }

        private void _UpdateControls()
        {
            // A whitespace-only comment such as "   " keeps OK disabled, as does an empty box.
            _ButtonOK.Enabled = !string.IsNullOrWhiteSpace(_TextBoxComment.Text);
        }

        private void RejectDocumentForm_Load(object sender, EventArgs e)
        {
            // Runs before the dialog is first shown, so OK starts disabled while the comment box
            // is empty.
            _UpdateControls();
        }

        private void _TextBoxComment_TextChanged(object sender, EventArgs e)
        {
            _UpdateControls();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RejectDocumentForm));
            this._ButtonCancel = new Button();
            this._ButtonOK = new Button();
            this._LabelMain = new Label();
            this.pictureBox1 = new PictureBox();
            this._LabelDescr = new Label();
            this._LabelComment = new Label();
            this._TextBoxComment = new TextBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelComment
            // 
            resources.ApplyResources(this._LabelComment, "_LabelComment");
            this._LabelComment.Name = "_LabelComment";
            // 
            // _TextBoxComment
            // 
            resources.ApplyResources(this._TextBoxComment, "_TextBoxComment");
            this._TextBoxComment.Name = "_TextBoxComment";
            this._TextBoxComment.TextChanged += new EventHandler(this._TextBoxComment_TextChanged);
            // 
            // RejectDocumentForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._TextBoxComment);
            this.Controls.Add(this._LabelComment);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RejectDocumentForm";
            this.Load += new EventHandler(this.RejectDocumentForm_Load);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
