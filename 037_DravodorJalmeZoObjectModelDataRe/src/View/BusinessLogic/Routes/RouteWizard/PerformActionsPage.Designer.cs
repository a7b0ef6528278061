namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard
{
	partial class PerformActionsPage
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformActionsPage));
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.ActionDescriptionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ProgressBar
			// 
			this.ProgressBar.AccessibleDescription = null;
			this.ProgressBar.AccessibleName = null;
			resources.ApplyResources(this.ProgressBar, "ProgressBar");
			this.ProgressBar.BackgroundImage = null;
			this.ProgressBar.Font = null;
			this.ProgressBar.Name = "ProgressBar";
			// 
			// ActionDescriptionLabel
			// 
			this.ActionDescriptionLabel.AccessibleDescription = null;
			this.ActionDescriptionLabel.AccessibleName = null;
			resources.ApplyResources(this.ActionDescriptionLabel, "ActionDescriptionLabel");
			this.ActionDescriptionLabel.Font = null;
			this.ActionDescriptionLabel.Name = "ActionDescriptionLabel";
			// 
			// PerformActionsPage
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.ActionDescriptionLabel);
			this.Controls.Add(this.ProgressBar);
			this.Font = null;
			this.Name = "PerformActionsPage";
			this.Controls.SetChildIndex(this.ProgressBar, 0);
			this.Controls.SetChildIndex(this.ActionDescriptionLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		public System.Windows.Forms.ProgressBar ProgressBar;
		public System.Windows.Forms.Label ActionDescriptionLabel;
	}
}
