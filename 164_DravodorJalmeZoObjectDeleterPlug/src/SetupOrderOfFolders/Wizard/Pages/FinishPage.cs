/*
 * Last wizard page, with no controls of its own; its designer code marks it as finished, applies
 * the exterior layout and loads its texts from resources.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages
{
    /// <summary>
    /// Последняя страница мастера.
    /// </summary>
    [ToolboxItem(false), System.ComponentModel.Browsable(false)]
    internal class FinishPage : Page
    {
        private IContainer components;
        /// <summary>
        /// Конструктор.
        /// </summary>
        public FinishPage() : base()
        {
            InitializeComponent();
        }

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
        /// Among the pages in this wizard, only this one sets Finished.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
            this.SuspendLayout();
            // 
            // FinishPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Finished = true;
            this.Name = "FinishPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
