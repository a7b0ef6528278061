/*
 * Opening wizard page that shows a welcome text with the product name and a stamp image in the
 * exterior layout; in auto mode it moves straight on to the next page when shown.
 */
using System;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.SolutionDeployer;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer
{
    namespace Pages
    {
        ///<summary>/// Приветственная страница./// </summary>
        public class WelcomePage : Dravodor.FUIS.Wizard.Page
        {
            private bool _Auto;

            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.PictureBox pictureBox1;

            public WelcomePage(bool auto)
            {
                // Aligns the UI culture with the regional culture before InitializeComponent, so
                // the localized resources applied there are picked for that culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                InitializeComponent();
                // The resource text is a format string whose placeholder receives the product
                // name.
                this.label1.Text =
                  String.Format(Resource.WelcomePage_label1_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
                this._Auto = auto;
            }

            private void WelcomePage_ShowPage(object sender, Page.ShowEventArgs e)
            {
                // Auto mode skips the welcome step entirely; otherwise the page waits for the user
                // to press Next.
                if (this._Auto)
                {
                    this.Master.MoveNext();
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
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
                this.label1 = new System.Windows.Forms.Label();
                this.pictureBox1 = new System.Windows.Forms.PictureBox();
                ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
                this.SuspendLayout();
                // 
                // label1
                // 
                this.label1.AccessibleDescription = null;
                this.label1.AccessibleName = null;
                resources.ApplyResources(this.label1, "label1");
                this.label1.AutoEllipsis = true;
                this.label1.Font = null;
                this.label1.Name = "label1";
                // 
                // pictureBox1
                // 
                this.pictureBox1.AccessibleDescription = null;
                this.pictureBox1.AccessibleName = null;
                resources.ApplyResources(this.pictureBox1, "pictureBox1");
                this.pictureBox1.BackgroundImage = null;
                this.pictureBox1.Font = null;
                this.pictureBox1.Image = Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.Properties.Resources.JalmeZo_stamp;
                this.pictureBox1.ImageLocation = null;
                this.pictureBox1.Name = "pictureBox1";
                this.pictureBox1.TabStop = false;
                // 
                // WelcomePage
                // 
                this.AccessibleDescription = null;
                this.AccessibleName = null;
                resources.ApplyResources(this, "$this");
                this.BackgroundImage = null;
                this.Controls.Add(this.pictureBox1);
                this.Controls.Add(this.label1);
                this.Font = null;
                this.Name = "WelcomePage";
                this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
                this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.WelcomePage_ShowPage);
                this.Controls.SetChildIndex(this.label1, 0);
                this.Controls.SetChildIndex(this.pictureBox1, 0);
                ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
    }
}
