/*
 * Shows a checked list of the users in Users and, when OK is clicked, replaces Users with only the
 * checked ones. The caller sets Session and Users before the form loads. The Load handler gets
 * display names for all IDs in one session call and wraps each name with its ID in a UserHolder.
 * Cancel leaves Users unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.ApprovalAddOthers
{
	public class SelectEmployeesForm : Form
	{
		public SelectEmployeesForm()
		{
			InitializeComponent();
		}

		#region Properties

		public IJalmeZoSession Session
		{
			get;
			set;
		}

		public OID[] Users
		{
			get;
			set;
		}

		#endregion

		#region Methods

		private void SelectEmployeesForm_Load(object sender, EventArgs e)
		{
			// With no users the list stays empty and Session is never used, so it may be left
			// unset in that case.
			if (Users == null || Users.Length == 0)
			{
				return;
			}

			// names is indexed in step with Users, so the returned array must have at least as
			// many entries as Users.
			string[] names = Session.GetObjectsDisplayNames(Users);
			UserHolder[] userHolders = new UserHolder[Users.Length];
			for (int i = 0; i < Users.Length; i++)
			{
				userHolders[i] = new UserHolder(names[i], Users[i]);
			}

			_CheckedListBoxUsers.BeginUpdate();

			// The list box is sorted by each UserHolder's text, so item order differs from the
			// order of Users; the OK handler therefore reads each item's own ID rather than
			// mapping by index.
			_CheckedListBoxUsers.Items.AddRange(userHolders);

			_CheckedListBoxUsers.EndUpdate();
		}

		private void _ButtonOK_Click(object sender, EventArgs e)
		{
			List<OID> selectedUsers = new List<OID>();

			for (int i = 0; i < _CheckedListBoxUsers.Items.Count; ++i)
			{
				if (_CheckedListBoxUsers.GetItemChecked(i) ==  true)
				{
					UserHolder userHolder = (UserHolder)_CheckedListBoxUsers.Items[i];
					selectedUsers.Add(userHolder.ID);
				}
			}

			// If nothing is checked, Users becomes an empty array, not null.
			Users = selectedUsers.ToArray();
		}

		#endregion

		#region Designer generated code
		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectEmployeesForm));
			this._ButtonCancel = new System.Windows.Forms.Button();
			this._ButtonOK = new System.Windows.Forms.Button();
			this._LabelMain = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._CheckedListBoxUsers = new System.Windows.Forms.CheckedListBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// _ButtonCancel
			// 
			resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
			this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._ButtonCancel.Name = "_ButtonCancel";
			this._ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// _ButtonOK
			// 
			resources.ApplyResources(this._ButtonOK, "_ButtonOK");
			this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ButtonOK.Name = "_ButtonOK";
			this._ButtonOK.UseVisualStyleBackColor = true;
			this._ButtonOK.Click += new System.EventHandler(this._ButtonOK_Click);
			// 
			// _LabelMain
			// 
			resources.ApplyResources(this._LabelMain, "_LabelMain");
			this._LabelMain.Name = "_LabelMain";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// _CheckedListBoxUsers
			// 
			resources.ApplyResources(this._CheckedListBoxUsers, "_CheckedListBoxUsers");
			this._CheckedListBoxUsers.FormattingEnabled = true;
			this._CheckedListBoxUsers.Name = "_CheckedListBoxUsers";
			this._CheckedListBoxUsers.Sorted = true;
			// 
			// SelectEmployeesForm
			// 
			this.AcceptButton = this._ButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._ButtonCancel;
			this.Controls.Add(this._CheckedListBoxUsers);
			this.Controls.Add(this._LabelMain);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this._ButtonOK);
			this.Controls.Add(this._ButtonCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectEmployeesForm";
			this.Load += new System.EventHandler(this.SelectEmployeesForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.Button _ButtonCancel;
		private System.Windows.Forms.Button _ButtonOK;
		private System.Windows.Forms.Label _LabelMain;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.CheckedListBox _CheckedListBoxUsers;
		#endregion
	}
}
