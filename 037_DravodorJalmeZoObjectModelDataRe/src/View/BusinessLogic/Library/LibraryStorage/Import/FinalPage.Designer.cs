using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import
{
	/// <summary>
	/// Summary description for FinalPage.
	/// </summary>
	[ToolboxItem(false)]
    [Browsable(false)]
	public class FinalPage : Dravodor.FUIS.Wizard.Page
	{
		#region methods
		public FinalPage()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import.FinalPage));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
			this.Finished = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "FinalPage";
			this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.ResumeLayout(false);

		}
		#endregion
	}
}
