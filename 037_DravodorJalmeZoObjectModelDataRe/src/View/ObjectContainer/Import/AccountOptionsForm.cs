/*
 * Dialog for editing the AccountOptions flags used when importing accounts. The caller sets
 * Options before showing it. Load then checks the disable box if the Disabled flag is set, and
 * each toggle of the box sets or clears only that flag. After the dialog closes, the caller reads
 * Options back, along with DoNotUpdateLoginForExistingUsers, which reads its check box directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import
{
	public class AccountOptionsForm : Form
	{
		/// <summary>
		/// Starts with no flags set, so Disabled stays off unless the caller assigns Options.
		/// </summary>
		private AccountOptions _Options = 0;
		private CheckBox _CheckBoxDisableAccount;
		private Button _ButtonCancel;
		private Button _ButtonOK;
		private CheckBox _CheckBoxNoLoginUpdate;

		private System.ComponentModel.IContainer components = null;

		public AccountOptionsForm()
		{
			InitializeComponent();
		}

		public AccountOptions Options
		{
			get
			{
				return _Options;
			}
			set
			{
				_Options = value;
			}
		}

		private void AccountOptionsForm_Load(object sender, EventArgs e)
		{
			_CheckBoxDisableAccount.Checked = false;
			// Tests only the Disabled bit, so other flags do not affect the box.
			if((_Options & AccountOptions.Disabled) != 0)
			{
				_CheckBoxDisableAccount.Checked = true;
			}
		}

		private void _CheckBoxDisableAccount_CheckedChanged(object sender, EventArgs e)
		{
			if(_CheckBoxDisableAccount.Checked)
			{
				_Options |= AccountOptions.Disabled;
			}
			else
			{
				// Clears only the Disabled bit and keeps all other flags as they were.
				_Options &= ~AccountOptions.Disabled;
			}
		}

		private void _CheckBoxNoLoginUpdate_CheckedChanged(object sender, EventArgs e)
		{			
		}

		public bool DoNotUpdateLoginForExistingUsers
		{
			get
			{
				return _CheckBoxNoLoginUpdate.Checked;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountOptionsForm));
            this._CheckBoxDisableAccount = new System.Windows.Forms.CheckBox();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._CheckBoxNoLoginUpdate = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _CheckBoxDisableAccount
            // 
            resources.ApplyResources(this._CheckBoxDisableAccount, "_CheckBoxDisableAccount");
            this._CheckBoxDisableAccount.ImageKey = Resource.NoDepartmentProperty;
            this._CheckBoxDisableAccount.Name = "_CheckBoxDisableAccount";
            this._CheckBoxDisableAccount.UseVisualStyleBackColor = true;
            this._CheckBoxDisableAccount.CheckedChanged += new System.EventHandler(this._CheckBoxDisableAccount_CheckedChanged);
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.ImageKey = Resource.NoDepartmentProperty;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.ImageKey = Resource.NoDepartmentProperty;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _CheckBoxNoLoginUpdate
            // 
            resources.ApplyResources(this._CheckBoxNoLoginUpdate, "_CheckBoxNoLoginUpdate");
            this._CheckBoxNoLoginUpdate.Name = "_CheckBoxNoLoginUpdate";
            this._CheckBoxNoLoginUpdate.UseVisualStyleBackColor = true;
            this._CheckBoxNoLoginUpdate.CheckedChanged += new System.EventHandler(this._CheckBoxNoLoginUpdate_CheckedChanged);
            // 
            // AccountOptionsForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._CheckBoxNoLoginUpdate);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.Controls.Add(this._CheckBoxDisableAccount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountOptionsForm";
            this.Load += new System.EventHandler(this.AccountOptionsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
