namespace Dravodor.JalmeZo.EDMS.Plugins.ObjectsSelectionForm
{
	partial class ObjectsSelectionModificationForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectsSelectionModificationForm));
			this.lbTitle = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this._ObjectContainerControl = new global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this.SuspendLayout();
			// 
			// lbTitle
			// 
			this.lbTitle.AccessibleDescription = null;
			this.lbTitle.AccessibleName = null;
			resources.ApplyResources(this.lbTitle, "lbTitle");
			this.lbTitle.Font = null;
			this.lbTitle.Name = "lbTitle";
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackgroundImage = null;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = null;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// _ObjectContainerControl
			// 
			this._ObjectContainerControl.AccessibleDescription = null;
			this._ObjectContainerControl.AccessibleName = null;
			resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
			this._ObjectContainerControl.BackgroundImage = null;
			this._ObjectContainerControl.Font = null;
			this._ObjectContainerControl.Name = "_ObjectContainerControl";
			this._ObjectContainerControl.SplitterDistance = 168;
			// 
			// ObjectsSelectionModificationForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.lbTitle);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this._ObjectContainerControl);
			this.Font = null;
			this.Name = "ObjectsSelectionModificationForm";
			this.Shown += new System.EventHandler(this.ObjectsSelectionModificationForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ObjectsSelectionModificationForm_FormClosing);
			this.ResumeLayout(false);

		}

		#endregion

		protected System.Windows.Forms.Label lbTitle;
		protected System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.Button btnOK;
		protected global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
	}
}
