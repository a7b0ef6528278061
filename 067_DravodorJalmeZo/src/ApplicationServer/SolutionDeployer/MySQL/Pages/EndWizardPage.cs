/*
 * Final page of the wizard, marked Finished, which holds the run settings so the wizard can be
 * started over. In automatic mode showing it closes the wizard form. Otherwise, on validation, a
 * checked "again" box restarts the wizard from a new ChooseModePage with the same settings.
 */
using System.ComponentModel;

using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Pages
{
	/// <summary>
	/// Page of installation completion
	/// </summary>
	public class EndWizardPage : Page
	{
		#region .ctor
		
		public EndWizardPage(bool auto, MainForm.Mode wizardMode, string myIniFilePath, string filePath)
		{
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			_Auto = auto;
			_WizardMode = wizardMode;
			_MyIniFilePath = myIniFilePath;
			_FilePath = filePath;

			InitializeComponent();
		}
		
		#endregion
		
		#region Event Handling
		
		private void EndWizardPage_ValidatePage(object sender, CancelEventArgs e)
		{
			if (chk_Again.Checked)
			{
				// Cancelling validation keeps the wizard from finishing after Restart has already
				// begun a new run.
				Master.Restart(new ChooseModePage(_Auto, _WizardMode, _MyIniFilePath, _FilePath));
				e.Cancel = true;
			}
		}
		
		#endregion
		
		#region Auto

		bool _Auto;
		#endregion

		MainForm.Mode _WizardMode;

		private string _MyIniFilePath;

		private string _FilePath;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.CheckBox chk_Again;

		private void EndWizardPage_ShowPage(object sender, Page.ShowEventArgs e)
		{
			// Automatic runs end here without waiting for user input.
			if (_Auto)
			{
				((System.Windows.Forms.Form)Master).Close();
			}
		}

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EndWizardPage));
			this.chk_Again = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chk_Again
			// 
			resources.ApplyResources(this.chk_Again, "chk_Again");
			this.chk_Again.Name = "chk_Again";
			this.chk_Again.UseVisualStyleBackColor = true;
			// 
			// EndWizardPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chk_Again);
			this.Finished = true;
			this.Name = "EndWizardPage";
			this.ShowPage += new Page.ShowEventHandler(this.EndWizardPage_ShowPage);
			this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.EndWizardPage_ValidatePage);
			this.Controls.SetChildIndex(this.chk_Again, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
