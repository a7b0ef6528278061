using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
    public partial class ChangePasswordForm
    {
        private Label label1;
        private IContainer components = null;
        private TextBox _PasswordTextBox;
        private TextBox _PasswordConfirmationTextBox;
        private Label label2;
        private Button _ButtonOK;
        private Button _ButtonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangePasswordForm));
            label1 = new Label();
            _PasswordTextBox = new TextBox();
            _PasswordConfirmationTextBox = new TextBox();
            label2 = new Label();
            _ButtonOK = new Button();
            _ButtonCancel = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _PasswordTextBox
            // 
            resources.ApplyResources(_PasswordTextBox, "_PasswordTextBox");
            _PasswordTextBox.Name = "_PasswordTextBox";
            _PasswordTextBox.TextChanged += new System.EventHandler(_PasswordTextBox_TextChanged);
            // 
            // _PasswordConfirmationTextBox
            // 
            resources.ApplyResources(_PasswordConfirmationTextBox, "_PasswordConfirmationTextBox");
            _PasswordConfirmationTextBox.Name = "_PasswordConfirmationTextBox";
            _PasswordConfirmationTextBox.TextChanged += new System.EventHandler(_PasswordConfirmationTextBox_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // _ButtonOK
            // 
            _ButtonOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(_ButtonOK, "_ButtonOK");
            _ButtonOK.Name = "_ButtonOK";
            _ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _ButtonCancel
            // 
            _ButtonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(_ButtonCancel, "_ButtonCancel");
            _ButtonCancel.Name = "_ButtonCancel";
            _ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ChangePasswordForm
            // 
            AcceptButton = _ButtonOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _ButtonCancel;
            Controls.Add(_ButtonCancel);
            Controls.Add(_ButtonOK);
            Controls.Add(_PasswordConfirmationTextBox);
            Controls.Add(label2);
            Controls.Add(_PasswordTextBox);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ChangePasswordForm";
            ShowIcon = false;
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
