namespace Dravodor.JalmeZo.EDMS.Reporting
{
    partial class BaseReportingControl
    {
        private System.ComponentModel.IContainer components;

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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseReportingControl";
            this.Size = new System.Drawing.Size(294, 262);
            this.ResumeLayout(false);
        }
    }
}
