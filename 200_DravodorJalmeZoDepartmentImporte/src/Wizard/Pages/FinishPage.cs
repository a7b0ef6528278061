/*
 * The wizard's last page, marked Finished, with one checkbox. When that box is checked, validation
 * is cancelled and the wizard is sent back to the SelectFile page instead of completing.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard.Pages
{
	public class FinishPage : Dravodor.FUIS.Wizard.Page
	{
		private Container components = null;
		private CheckBox _CheckBox_Again;

		public FinishPage()
		{
			InitializeComponent();
		}

		private void FinishPage_ValidatePage(object sender, CancelEventArgs e)
		{
			if (_CheckBox_Again.Checked)
			{
				// Cancelling stops the finish so that the MoveTo below can take effect.
				e.Cancel = true;
				Master.MoveTo(typeof(SelectFile));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources;

			resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));

			this._CheckBox_Again = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _CheckBox_Again
			// 
			resources.ApplyResources(this._CheckBox_Again, "_CheckBox_Again");
			this._CheckBox_Again.Name = "_CheckBox_Again";
			this._CheckBox_Again.UseVisualStyleBackColor = true;
			// 
			// this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._CheckBox_Again);
			this.Finished = true;
			this.Name = "FinishPage";
			this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
			this.ValidatePage += new CancelEventHandler(FinishPage_ValidatePage);
			this.Controls.SetChildIndex(this._CheckBox_Again, 0);
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion

	}
}
