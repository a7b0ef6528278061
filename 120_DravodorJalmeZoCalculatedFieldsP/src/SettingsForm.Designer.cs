using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
namespace Dravodor.JalmeZo.CalculatedFields.Plugin
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "SettingsForm";
            this.Size = new System.Drawing.Size(465, 285);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
