/*
 * This is the closing page of the field-conversion wizard. It is marked Finished and uses the
 * Exterior layout, and its text and look come from resources. Apart from disposing its designer
 * container, it has no logic of its own.
 */
using System.ComponentModel;

using Dravodor.FUIS.Wizard;

#pragma warning disable 1591

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.WizardConvertingDifferentTypesOfFields.Pages
{
	/// <summary>
	/// Страница окончания работы мастера.
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	internal class FinishPage : Page
    {
        private System.ComponentModel.IContainer components;
        public FinishPage()
        {
            InitializeComponent();            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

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

    }
}
