/*
 * A topmost password dialog that decides whether the client may be unlocked. The caller assigns
 * PasswordValidator, shows the form, then reads UnlockAllowed or the OK DialogResult; the dialog
 * closes itself only when the validator accepts the password.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.Client.LockUI
{
    public class UnlockClientForm : Form
    {
        public UnlockClientForm()
        {
            InitializeComponent();
        }

        internal IPasswordValidator PasswordValidator
        {
            get; set;
        }

        internal bool UnlockAllowed
        {
            get; private set;
        }

        private void _ButtonOK_Click(object sender, EventArgs e)
        {
            // Clears any error icon left by an earlier failed attempt before the new entry is
            // checked.
            _ErrorProvider.SetError(_TextBoxPassword, null);
            try
            {
                string password = _TextBoxPassword.Text;
                // An empty box is ignored: no error is shown and the dialog stays open.
                if (string.IsNullOrEmpty(password)) { return; }
                if (this.PasswordValidator == null) { throw new ApplicationException("PasswordValidator == null"); }
                string error;
                if (!this.PasswordValidator.Validate(password, out error))
                {
                    // A rejected password keeps the dialog open and shows the validator's message
                    // beside the text box.
                    _ErrorProvider.SetError(_TextBoxPassword, error);
                    return;
                }
                this.UnlockAllowed = true;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Any exception, including a missing validator, is reported with the form's title
                // as caption, and the dialog stays open.
                ExceptionForm.ShowException(this, ex.Message, ex.ToString(), this.Text);
            }
        }

        private void UnlockClientForm_Load(object sender, EventArgs e)
        {
            _TextBoxPassword.Focus();
        }

        private IContainer components = null;
        private Button _ButtonOK;
        private PictureBox _PictureBox;
        private Label _LabelMain;
        private Label _LabelDescr;
        private TextBox _TextBoxPassword;
        private ErrorProvider _ErrorProvider;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnlockClientForm));
            this._ButtonOK = new System.Windows.Forms.Button();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._TextBoxPassword = new System.Windows.Forms.TextBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            this._ButtonOK.Click += new System.EventHandler(this._ButtonOK_Click);
            // 
            // _PictureBox
            // 
            this._PictureBox.Image = global::Dravodor.JalmeZo.Client.Properties.Resources.key1;
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _TextBoxPassword
            // 
            resources.ApplyResources(this._TextBoxPassword, "_TextBoxPassword");
            this._ErrorProvider.SetIconPadding(this._TextBoxPassword, ((int)(resources.GetObject("_TextBoxPassword.IconPadding"))));
            this._TextBoxPassword.Name = "_TextBoxPassword";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // UnlockClientForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TextBoxPassword);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnlockClientForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.UnlockClientForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
