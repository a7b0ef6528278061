using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Wizard.Pages
{
	/// <summary>
	/// Summary description for WelcomePage.
	/// </summary>
	public class WelcomePage : Dravodor.FUIS.Wizard.Page
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The label's text, position and the page's other properties come from the resource file
		/// through ApplyResources. Wording changes belong there, not in code.
		/// </summary>
		private System.Windows.Forms.Label _Label;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.Controls.SetChildIndex(this._Label, 0);
            this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// »нициализирует новый экземпл€р класса <see cref="WelcomePage"/>
        /// </summary>
		public WelcomePage()
		{
			InitializeComponent();
		}
	}
}
