using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS.Wizard
{
	public class MasterPanel : Panel
	{
		private System.ComponentModel.IContainer components;

		public MasterPanel()
		{
			InitializeComponent();
			// Double buffering draws the panel off-screen first, so swapping or resizing the pages
			// it hosts does not flicker.
			this.DoubleBuffered = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MasterPanel));
			this.SuspendLayout();
			// 
			// MasterPanel
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Font = null;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
