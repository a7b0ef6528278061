/*
 * Shows the wizard's last page, which reports how the gender run went and lets the user start
 * again. When the page is shown, it reads the counts and report path that the progress page and
 * the file page stored on the wizard, and writes them into a read-only text box. When the page is
 * validated with its checkbox ticked, finishing is cancelled and the wizard moves back to the
 * welcome page.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Resources;

using Dravodor.FUIS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.GenderApplyer.Plugin.Wizard.Pages
{
	public class FinishPage : Dravodor.FUIS.Wizard.Page
	{

		#region Declaration Section

		private GenderApplyerWizard _Wizard;

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox _CheckBox_Again;
        private TextBox textBoxReport1;


		#endregion

		#region Constructor / Destructor

		/// <summary>
		/// Dispose of code created by Windows Form Designer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
            this._CheckBox_Again = new System.Windows.Forms.CheckBox();
            this.textBoxReport1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _CheckBox_Again
            // 
            resources.ApplyResources(this._CheckBox_Again, "_CheckBox_Again");
            this._CheckBox_Again.Name = "_CheckBox_Again";
            this._CheckBox_Again.UseVisualStyleBackColor = true;
            // 
            // textBoxReport1
            // 
            this.textBoxReport1.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxReport1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxReport1, "textBoxReport1");
            this.textBoxReport1.Name = "textBoxReport1";
            this.textBoxReport1.ReadOnly = true;
            // 
            // FinishPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxReport1);
            this.Controls.Add(this._CheckBox_Again);
            this.Finished = true;
            this.Name = "FinishPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Interior;
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.FinishPage_ShowPage);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.FinishPage_ValidatePage);
            this.Controls.SetChildIndex(this._CheckBox_Again, 0);
            this.Controls.SetChildIndex(this.textBoxReport1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

		#region Component Designed Section

        public FinishPage()
		{
			//
			// Required for Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Events

        private void FinishPage_ValidatePage(object sender, CancelEventArgs e)
        {
            if(_CheckBox_Again.Checked)
            {
                // Cancel is set so the wizard does not complete this page while MoveTo sends it
                // back to the start for another run.
                e.Cancel = true;
                base.Master.MoveTo(typeof(WelcomePage));
            }
        }

        private void FinishPage_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
        {
            _Wizard = base.Master as GenderApplyerWizard;

            int nAllCount = _Wizard.TotalScanedPersonsCount;
            // The resolved count is derived, not stored: 10 scanned persons with 3 unresolved
            // gives 7 resolved.
            int nResolvedCount = nAllCount - _Wizard.NotResolvedPersonsCount;

            textBoxReport1.Text = Resource.TotalScanedPersonsCountText
                + _Wizard.TotalScanedPersonsCount.ToString() +"\r\n"
                + Resource.UnresolvedGendersCountText
                + _Wizard.NotResolvedPersonsCount.ToString() + "\r\n"
                + Resource.ResolvedGendersCountText
                + nResolvedCount +"\r\n"
                + Resource.ReportSetToFileText + "\r\n\"" + _Wizard.FileName +"\"";
        }

		#endregion

	}
}
