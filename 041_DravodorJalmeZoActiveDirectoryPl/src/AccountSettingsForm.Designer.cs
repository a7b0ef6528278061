using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	partial class AccountSettingsForm
	{
		/// <summary>
		/// Переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Группа с checkbox
        /// </summary>
		private GroupBox groupBox1;
        private CheckBox _ChangePwdOnNextLogonCheckBox;
		private CheckBox _PasswordNotExpiredCheckBox;
		private CheckBox _AccountDisabledCheckBox;
		private CheckBox _PasswordChangeDisabledCheckBox;
		private Button _OKButton;
		private Button _CancelButton;

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AccountSettingsForm));
			groupBox1 = new GroupBox();
			_ChangePwdOnNextLogonCheckBox = new CheckBox();
			_PasswordNotExpiredCheckBox = new CheckBox();
			_AccountDisabledCheckBox = new CheckBox();
			_PasswordChangeDisabledCheckBox = new CheckBox();
			_OKButton = new Button();
			_CancelButton = new Button();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Controls.Add(_ChangePwdOnNextLogonCheckBox);
			groupBox1.Controls.Add(_PasswordNotExpiredCheckBox);
			groupBox1.Controls.Add(_AccountDisabledCheckBox);
			groupBox1.Controls.Add(_PasswordChangeDisabledCheckBox);
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			// 
			// _ChangePwdOnNextLogonCheckBox
			// 
			resources.ApplyResources(_ChangePwdOnNextLogonCheckBox, "_ChangePwdOnNextLogonCheckBox");
			_ChangePwdOnNextLogonCheckBox.Name = "_ChangePwdOnNextLogonCheckBox";
			_ChangePwdOnNextLogonCheckBox.UseVisualStyleBackColor = true;
			// 
			// _PasswordNotExpiredCheckBox
			// 
			resources.ApplyResources(_PasswordNotExpiredCheckBox, "_PasswordNotExpiredCheckBox");
			_PasswordNotExpiredCheckBox.Name = "_PasswordNotExpiredCheckBox";
			_PasswordNotExpiredCheckBox.UseVisualStyleBackColor = true;
			// 
			// _AccountDisabledCheckBox
			// 
			resources.ApplyResources(_AccountDisabledCheckBox, "_AccountDisabledCheckBox");
			_AccountDisabledCheckBox.Name = "_AccountDisabledCheckBox";
			_AccountDisabledCheckBox.UseVisualStyleBackColor = true;
			// 
			// _PasswordChangeDisabledCheckBox
			// 
			resources.ApplyResources(_PasswordChangeDisabledCheckBox, "_PasswordChangeDisabledCheckBox");
			_PasswordChangeDisabledCheckBox.Name = "_PasswordChangeDisabledCheckBox";
			_PasswordChangeDisabledCheckBox.UseVisualStyleBackColor = true;
			// 
			// _OKButton
			// 
			resources.ApplyResources(_OKButton, "_OKButton");
			_OKButton.DialogResult = DialogResult.OK;
			_OKButton.Name = "_OKButton";
			_OKButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			resources.ApplyResources(_CancelButton, "_CancelButton");
			_CancelButton.DialogResult = DialogResult.Cancel;
			_CancelButton.Name = "_CancelButton";
			_CancelButton.UseVisualStyleBackColor = true;
			// 
			// AccountSettingsForm
			// 
			AcceptButton = _OKButton;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_CancelButton);
			Controls.Add(_OKButton);
			Controls.Add(groupBox1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AccountSettingsForm";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
