using System.Drawing;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import
{
	/// <summary>
	/// Summary description for WelcomePage.
	/// </summary>
	[ToolboxItem(false)]
    [Browsable(false)]
	public class WelcomePage : Dravodor.FUIS.Wizard.Page
	{
		#region methods
		public WelcomePage()
		{
			InitializeComponent();
		}

		#endregion

		#region designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region designer support
		/// <summary>
		/// Required method for Designer support - do not modify:
		/// the contents of this method with the code editor
		/// Don't insert lines: " // ..." after InitializeComponent statement
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import.WelcomePage));
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
			this.label1.Name = "label1";
			// 
			// WelcomePage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Name = "WelcomePage";
			this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
			this.PageTitle = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
			this.Controls.SetChildIndex(this.label1, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Label label1;
	}
}
