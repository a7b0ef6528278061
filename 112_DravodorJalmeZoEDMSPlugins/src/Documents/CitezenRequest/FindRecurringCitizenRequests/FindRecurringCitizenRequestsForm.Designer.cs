namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.FindRecurringCitizenRequests
{
	partial class FindRecurringCitizenRequestsForm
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindRecurringCitizenRequestsForm));
			this.SuspendLayout();
			//
			// lbTitle
			//
			resources.ApplyResources(this.lbTitle, "lbTitle");
			//
			// btnCancel
			//
			resources.ApplyResources(this.btnCancel, "btnCancel");
			//
			// btnOK
			//
			resources.ApplyResources(this.btnOK, "btnOK");
			//
			// _ObjectContainerControl
			//
			resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
			// 
			// FindRecurringCitizenRequestsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "FindRecurringCitizenRequestsForm";
			this.ResumeLayout(false);
		}
	}
}
