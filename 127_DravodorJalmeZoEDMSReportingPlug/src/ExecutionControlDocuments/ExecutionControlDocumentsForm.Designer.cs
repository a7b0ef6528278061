namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments
{
    partial class ExecutionControlDocumentsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.reportPeriodControl1 = new Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportPeriodControl();
            this.SuspendLayout();
            // 
            // reportPeriodControl1
            // 
            this.reportPeriodControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.reportPeriodControl1.From = new System.DateTime(2023, 4, 27, 11, 55, 23, 417);
            this.reportPeriodControl1.Location = new System.Drawing.Point(0, 0);
            this.reportPeriodControl1.Margin = new System.Windows.Forms.Padding(4);
            this.reportPeriodControl1.Name = "reportPeriodControl1";
            this.reportPeriodControl1.Size = new System.Drawing.Size(667, 102);
            this.reportPeriodControl1.TabIndex = 0;
            this.reportPeriodControl1.To = new System.DateTime(2023, 4, 27, 11, 55, 23, 413);
            // 
            // ExecutionControlDocumentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportPeriodControl1);
            this.Name = "ExecutionControlDocumentsForm";
            this.Size = new System.Drawing.Size(667, 119);
            this.ResumeLayout(false);

        }

        #endregion

        private ReportPeriodControl reportPeriodControl1;
    }
}
