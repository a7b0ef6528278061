namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser
{
	partial class ChooseObjectDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent ()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseObjectDialog));
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._ChooseObjectLabel = new System.Windows.Forms.Label();
			this._ObjectTreeViewPanel = new System.Windows.Forms.Panel();
			this._ButtonCreate = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _ChooseObjectLabel
			// 
			resources.ApplyResources(this._ChooseObjectLabel, "_ChooseObjectLabel");
			this._ChooseObjectLabel.AutoEllipsis = true;
			this._ChooseObjectLabel.Name = "_ChooseObjectLabel";
			// 
			// _ObjectTreeViewPanel
			// 
			resources.ApplyResources(this._ObjectTreeViewPanel, "_ObjectTreeViewPanel");
			this._ObjectTreeViewPanel.Name = "_ObjectTreeViewPanel";
			// 
			// _ButtonCreate
			// 
			resources.ApplyResources(this._ButtonCreate, "_ButtonCreate");
			this._ButtonCreate.Name = "_ButtonCreate";
			this._ButtonCreate.UseVisualStyleBackColor = true;
			this._ButtonCreate.Click += new System.EventHandler(this._ButtonCreate_Click);
			// 
			// ChooseObjectDialog
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._ButtonCreate);
			this.Controls.Add(this._ObjectTreeViewPanel);
			this.Controls.Add(this._ChooseObjectLabel);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._OKButton);
			this.MinimizeBox = false;
			this.Name = "ChooseObjectDialog";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}

		#endregion

		protected System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Label _ChooseObjectLabel;
		private System.Windows.Forms.Panel _ObjectTreeViewPanel;
		private System.Windows.Forms.Button _ButtonCreate;
	}
}
