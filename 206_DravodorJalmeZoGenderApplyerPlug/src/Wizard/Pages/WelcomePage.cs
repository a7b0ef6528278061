/*
 * Shows the wizard's opening page: a single label whose text and layout come from the form's
 * resources, in the interior page layout. FinishPage returns here when its repeat checkbox is
 * ticked.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.GenderApplyer.Plugin.Wizard.Pages
{
	public class WelcomePage: Dravodor.FUIS.Wizard.Page
	{

		#region Declaration Section

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _Label;

		#endregion

		#region Constructor / Destructor

		/// <summary> 
		/// Constructor
		/// </summary>
		public WelcomePage()
		{
			//
			// Required for Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Events

		/// <summary>
		/// Attached to ShowPage but does nothing, so coming back here for another run needs no
		/// reset on this page.
		/// </summary>
		private void WelcomePage_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Dispose of code created by Windows Form Designer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designed Section

		/// <summary> 
		/// Required method for the designer. 
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this._Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _Label
            // 
            this._Label.AccessibleDescription = null;
            this._Label.AccessibleName = null;
            resources.ApplyResources(this._Label, "_Label");
            this._Label.Font = null;
            this._Label.Name = "_Label";
            // 
            // WelcomePage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this._Label);
            this.Font = null;
            this.Name = "WelcomePage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Interior;
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.WelcomePage_ShowPage);
            this.Controls.SetChildIndex(this._Label, 0);
            this.ResumeLayout(false);
		}

		#endregion
	}
}
