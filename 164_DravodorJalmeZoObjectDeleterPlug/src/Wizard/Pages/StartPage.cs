/*
 * Opening wizard page in the exterior layout. Its text comes from resources, and its picture is
 * set after initialization from the plugin's image resource.
 */
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
#pragma warning disable 108,114

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard.Pages
{
    internal class StartPage : Page
    {
        public StartPage()
        {
            InitializeComponent();

            this._PictureBox.Image = Dravodor.JalmeZo.ObjectDeleter.Plugin.Resources.stop;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(StartPage));
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // StartPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this._PictureBox);
            this.Name = "StartPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.Controls.SetChildIndex(this._PictureBox, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Label label1;
        private PictureBox _PictureBox;
    }
}
