namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	partial class EmployeeSelectionForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.DepartmentControl2 _DepartmentControl;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeSelectionForm));
			this._CancelButton = new System.Windows.Forms.Button();
			this._OKButton = new System.Windows.Forms.Button();
			this._DepartmentControl = new ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.DepartmentControl2();
			this.SuspendLayout();
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _DepartmentControl
			// 
			resources.ApplyResources(this._DepartmentControl, "_DepartmentControl");
			this._DepartmentControl.Name = "_DepartmentControl";
			// 
			// EmployeeSelectionForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._DepartmentControl);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._CancelButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EmployeeSelectionForm";
			this.Load += new System.EventHandler(this.EmployeeSelectionForm_Load);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
