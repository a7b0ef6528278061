/*
 * Final page of the folder deployment wizard; it has no logic of its own and only applies designer
 * settings from its resources.
 */
using System.ComponentModel;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages
{
    /// <summary>
    /// Предоставляет функциональность завершающей страницы мастера развертывания папки.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class FinishPage : Page
    {   
        private System.ComponentModel.IContainer components;

        #region Constructors and descructor
        public FinishPage()
        {
            InitializeComponent();           
        }       
        #endregion

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Sets Finished to true and uses the Exterior page layout, with the remaining properties
        /// taken from the resources under "$this".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
            this.SuspendLayout();
            // 
            // FinishPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Finished = true;
            this.Name = "FinishPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.ResumeLayout(false);
        }

        #endregion


    }
}
