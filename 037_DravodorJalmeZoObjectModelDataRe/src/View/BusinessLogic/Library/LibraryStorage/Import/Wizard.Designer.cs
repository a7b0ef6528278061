using System;
using System.ComponentModel;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import
{
	/// <summary>
	/// Summary description for Wizard.
	/// </summary>
	public class Wizard : Dravodor.FUIS.Wizard.Master
	{
		#region constructor
		public Wizard(IObjectHolder objectHolder)
		{
			this.ObjectHolder = objectHolder;
			InitializeComponent();
            View.FontApplier.ApplyFont(this);
		}
		#endregion

		#region event handlers 
		private void Wizard_Load(object sender, System.EventArgs e)
		{
			SetSequence(new Page[] { new WelcomePage(), new ChooseFilePage(), new ProgressPage(ObjectHolder), new FinalPage() });
		}
		#endregion
                            
		#region designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		public IObjectHolder ObjectHolder;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import.Wizard));
			this.WizardTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// WizardTop
			// 
			resources.ApplyResources(this.WizardTop, "WizardTop");
			// 
			// LogoPictureBox
			// 
			resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
			// 
			// BottomPanel
			// 
			resources.ApplyResources(this.BottomPanel, "BottomPanel");
			// 
			// Wizard
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "Wizard";
			this.Load += new System.EventHandler(this.Wizard_Load);
			this.WizardTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
