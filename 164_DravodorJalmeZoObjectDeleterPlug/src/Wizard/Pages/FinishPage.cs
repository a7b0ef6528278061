/*
 * Closing wizard page whose name and layout come only from its resources.
 */
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard.Pages
{
    internal class FinishPage : Dravodor.FUIS.Wizard.Blocks.FinishPage
    {
        public FinishPage()
        {
            InitializeComponent();
        }

      
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (FinishPage));
            this.SuspendLayout();
            // 
            // FinishPage
            // 
            this.Name = "FinishPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
