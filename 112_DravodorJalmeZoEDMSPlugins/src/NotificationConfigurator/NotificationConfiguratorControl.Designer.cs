namespace Dravodor.JalmeZo.EDMS.Plugins.NotificationConfigurator {
	partial class NotificationConfiguratorControl {
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		protected System.Windows.Forms.ComboBox _UserTemplateComboBox;
		private System.Windows.Forms.Label _TemplateNameLabel;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ComboBox _DepartmentTemplateComboBox;
		private System.Windows.Forms.Label label1;
		private TreeViewFolderControl treeViewFolderControl1;
		private TreeViewFolderControl treeViewFolderControl2;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationConfiguratorControl));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.treeViewFolderControl1 = new TreeViewFolderControl();
			this._DepartmentTemplateComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.treeViewFolderControl2 = new TreeViewFolderControl();
			this._UserTemplateComboBox = new System.Windows.Forms.ComboBox();
			this._TemplateNameLabel = new System.Windows.Forms.Label();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this._DepartmentTemplateComboBox);
			this.splitContainer1.Panel2.Controls.Add(this.label1);
			this.splitContainer1.Panel2.Controls.Add(this.groupBox3);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.treeViewFolderControl1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// treeViewFolderControl1
			// 
			this.treeViewFolderControl1.CategoryDescription = null;
			this.treeViewFolderControl1.ChekedOIDs = new DS.OID[0];
			resources.ApplyResources(this.treeViewFolderControl1, "treeViewFolderControl1");
			this.treeViewFolderControl1.Name = "treeViewFolderControl1";
			this.treeViewFolderControl1.AfterNodeCheked += new System.EventHandler(this.treeViewFolderControl1_AfterNodeCheked);
			// 
			// _DepartmentTemplateComboBox
			// 
			resources.ApplyResources(this._DepartmentTemplateComboBox, "_DepartmentTemplateComboBox");
			this._DepartmentTemplateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._DepartmentTemplateComboBox.FormattingEnabled = true;
			this._DepartmentTemplateComboBox.Name = "_DepartmentTemplateComboBox";
			this._DepartmentTemplateComboBox.SelectedIndexChanged += new System.EventHandler(this._DepartmentTemplateComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.treeViewFolderControl2);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// treeViewFolderControl2
			// 
			this.treeViewFolderControl2.CategoryDescription = null;
			this.treeViewFolderControl2.ChekedOIDs = new DS.OID[0];
			resources.ApplyResources(this.treeViewFolderControl2, "treeViewFolderControl2");
			this.treeViewFolderControl2.Name = "treeViewFolderControl2";
			this.treeViewFolderControl2.AfterNodeCheked += new System.EventHandler(this.treeViewFolderControl2_AfterNodeCheked);
			// 
			// _UserTemplateComboBox
			// 
			resources.ApplyResources(this._UserTemplateComboBox, "_UserTemplateComboBox");
			this._UserTemplateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._UserTemplateComboBox.Name = "_UserTemplateComboBox";
			this._UserTemplateComboBox.SelectedIndexChanged += new System.EventHandler(this._UserTemplateComboBox_SelectedIndexChanged);
			// 
			// _TemplateNameLabel
			// 
			resources.ApplyResources(this._TemplateNameLabel, "_TemplateNameLabel");
			this._TemplateNameLabel.Name = "_TemplateNameLabel";
			// 
			// NotificationConfiguratorControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this._UserTemplateComboBox);
			this.Controls.Add(this._TemplateNameLabel);
			this.Name = "NotificationConfiguratorControl";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
