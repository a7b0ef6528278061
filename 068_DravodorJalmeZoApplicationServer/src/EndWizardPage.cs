/*
 * Final wizard page, marked Finished in InitializeComponent. In auto mode it closes the wizard as
 * soon as it is shown; otherwise, if the user ticks the repeat box, the wizard starts again from a
 * fresh mode-selection page.
 */
using System.ComponentModel;

using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.SolutionDeployer;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer
{
    namespace Pages
    {
        /// <summary>/// Страница завершения./// </summary>
        public class EndWizardPage : Dravodor.FUIS.Wizard.Page
        {
            private bool _Auto;

            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.CheckBox chk_Again;

            public EndWizardPage(bool auto)
            {
                // Aligns the UI culture with the regional culture before the localized resources
                // are applied.
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                InitializeComponent();
                this._Auto = auto;
            }

            private void EndWizardPage_ValidatePage(object sender, CancelEventArgs e)
            {
                // Restarts the wizard from a new non-auto ChooseModePage preset to Import; setting
                // Cancel keeps this page's validation from passing, so the finish does not go
                // through.
                if (this.chk_Again.Checked)
                {
                    Master.Restart(new ChooseModePage(false, MainForm.Mode.Import, null, null, false));
                    e.Cancel = true;
                    return;
                }
            }

            private void EndWizardPage_ShowPage(object sender, Page.ShowEventArgs e)
            {
                // In auto mode nothing is asked, and the wizard closes as soon as the page is
                // shown.
                if (_Auto)
                {
                    this.Master.Close();
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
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
                this.chk_Again.AccessibleDescription = null;
                this.chk_Again.AccessibleName = null;
                resources.ApplyResources(this.chk_Again, "chk_Again");
                this.chk_Again.BackgroundImage = null;
                this.chk_Again.Font = null;
                this.chk_Again.Name = "chk_Again";
                this.chk_Again.UseVisualStyleBackColor = true;
                // 
                // EndWizardPage
                // 
                this.AccessibleDescription = null;
                this.AccessibleName = null;
                resources.ApplyResources(this, "$this");
                this.BackgroundImage = null;
                this.Controls.Add(this.chk_Again);
                this.Finished = true;
                this.Font = null;
                this.Name = "EndWizardPage";
                this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.EndWizardPage_ShowPage);
                this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.EndWizardPage_ValidatePage);
                this.Controls.SetChildIndex(this.chk_Again, 0);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
    }
}
