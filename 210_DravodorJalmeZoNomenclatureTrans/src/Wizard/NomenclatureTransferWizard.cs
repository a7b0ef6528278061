/*
 * Holds the state that the transfer wizard's pages share: the session, chosen department,
 * nomenclature and folder holders, a date range, a flag to leave in-work documents alone, and a
 * document count. The constructor sets defaults, builds the designer layout, requires a session,
 * then fixes the page order as welcome, select, progress, finish. Dispose releases any department,
 * nomenclature or folder holder that is still set.
 */
using System;
using System.Drawing;
using System.Configuration;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;

using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Wizard.Pages;

namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Wizard
{
	/// <summary>
	/// Defines the handler for the NomenclatureTransfer wizard.
	/// </summary>
	public class NomenclatureTransferWizard : Master
	{
		#region Public fields

		public   IJalmeZoSession JalmeZoSession;
		public   IObjectHolder   Department;
		public   IObjectHolder   Nomenklature;
		public   IObjectHolder   Folder;
		public   DateTime        DataTime_From;
		public   DateTime        DataTime_To;
		public   bool            DoNotMoveDocumentsWhichAreInWork;
		public   int             DocumentsCount;

		#endregion
        private System.ComponentModel.IContainer components = null;

		#region Public methods

		/// <summary>
		/// Initializes a new instance of the Wizzard NomenclatureTransfer
		/// </summary>
		public NomenclatureTransferWizard(IJalmeZoSession jalmeZoSession)
		{
            
            // Default range: if the current year is Y, From is 1 January of Y-1 and To is 1
            // January of Y.
            DateTime currentTime_year = DateTime.Now;
            DataTime_From = new DateTime(currentTime_year.Year - 1, 1, 1);

            DateTime currentTime = DateTime.Now;
            DataTime_To = new DateTime(currentTime.Year, 1, 1);

            DoNotMoveDocumentsWhichAreInWork = true;

			// Required designer method
			this.InitializeComponent();


			// A null session is rejected before it is stored or any page sequence is set up.
			if (jalmeZoSession == null)
			{
				throw new ArgumentNullException("jalmeZoSession");
			}
			this.JalmeZoSession = jalmeZoSession;

			// Setup the page sequence
			this.SetSequence(
				new WelcomePage(),
				new SelectPage(),
				new ProgressPage(),
				new FinishPage());
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}

				// Each holder is disposed and then cleared, so a second Dispose call skips it.
				if (this.Department != null)
				{
					this.Department.Dispose();
					this.Department = null;
				}
				if (this.Nomenklature != null)
				{
					this.Nomenklature.Dispose();
					this.Nomenklature = null;
				}
				if (this.Folder != null)
				{
					this.Folder.Dispose();
					this.Folder = null;
				}
			}
			// Runs whether or not disposing is true, after the holders are released.
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NomenclatureTransferWizard));
			this.WizardTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// WizardTop
			// 
			this.WizardTop.AccessibleDescription = null;
			this.WizardTop.AccessibleName = null;
			resources.ApplyResources(this.WizardTop, "WizardTop");
			this.WizardTop.BackgroundImage = null;
			this.WizardTop.Font = null;
			// 
			// LogoPictureBox
			// 
			this.LogoPictureBox.AccessibleDescription = null;
			this.LogoPictureBox.AccessibleName = null;
			resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
			this.LogoPictureBox.BackgroundImage = null;
			this.LogoPictureBox.Font = null;
			this.LogoPictureBox.ImageLocation = null;
			// 
			// BottomPanel
			// 
			this.BottomPanel.AccessibleDescription = null;
			this.BottomPanel.AccessibleName = null;
			resources.ApplyResources(this.BottomPanel, "BottomPanel");
			this.BottomPanel.BackgroundImage = null;
			this.BottomPanel.Font = null;
			// 
			// NomenclatureTransferWizard
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CloseMessageText = "";
			this.Font = null;
			this.Name = "NomenclatureTransferWizard";
			// 
			// Set up the form-wide images
			// 
            this.SideBarImage = Resources.Side_banner;
			this.SideBarLogo = null;
			this.WizardTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
